/*
 * Checks an ActiveObject that wraps a List<int> and runs queued work on a dispatcher thread made
 * by AONewDispatcherCreator. Work is queued with AddForExecute, or with AddForExecuteSync, which
 * returns a handle whose Wait blocks until that work has run. The tests cover run order, which
 * thread runs the work, and sync work that is still queued when the dispatcher is disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evtero.ActiveObject;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class ActiveObjectTests
    {
        [Fact]
        public void SyncWorkRunsInOrderOnTheDispatcherThreadAndSignalsWhenDone()
        {
            using (var ao = new ActiveObject<List<int>>(new List<int>(), new AONewDispatcherCreator()))
            {
                // Stays 0 until the sync work stores the dispatcher's thread id; it is read only
                // after done.Wait() returns.
                int workerThread = 0;
                ao.Dispatcher.AddForExecute(() => ao.Implementation.Add(1));
                var done = ao.Dispatcher.AddForExecuteSync(() =>
                {
                    ao.Implementation.Add(2);
                    workerThread = Environment.CurrentManagedThreadId;
                });
                done.Wait();

                Assert.Equal(new[] { 1, 2 }, ao.Implementation);
                Assert.NotEqual(Environment.CurrentManagedThreadId, workerThread);
            }
        }

        [Fact]
        public void SyncWorkStillQueuedWhenTheDispatcherIsDisposedRunsAndSignals()
        {
            var ao = new ActiveObject<List<int>>(new List<int>(), new AONewDispatcherCreator());
            var dispatcher = ao.Dispatcher;
            var started = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            // Holds the dispatcher thread until release is set, so the sync work queued next is
            // certainly still waiting when Dispose starts.
            dispatcher.AddForExecute(() => { started.Set(); release.Wait(); });
            started.Wait();
            var done = dispatcher.AddForExecuteSync(() => ao.Implementation.Add(2));
            var disposing = new Thread(() => dispatcher.Dispose());
            disposing.Start();
            // Spins until the disposing thread is blocked inside Dispose, and only then lets the
            // blocking work finish.
            while (disposing.ThreadState != ThreadState.WaitSleepJoin)
                Thread.Sleep(1);
            release.Set();

            // The 5000 ms timeout makes a hang fail the assert instead of stalling the test run.
            Assert.True(Task.Run(() => done.Wait()).Wait(5000));
            Assert.Equal(new[] { 2 }, ao.Implementation);
            Assert.True(disposing.Join(5000));
            ao.Dispose();
        }
    }
}
