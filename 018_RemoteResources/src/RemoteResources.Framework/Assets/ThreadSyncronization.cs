/*
 * Runs a dedicated long-running worker thread that installs a ThreadSyncronizationContext and
 * executes queued work each time it is woken. The constructor builds the context around a shared
 * ManualResetEventSlim and starts the worker. The worker loop waits on that handle, resets it and
 * calls Process. Send and Post pass actions to the context, and Dispose stops the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace RemoteResources
{
    public class ThreadWithContext : IDisposable
    {
        private readonly ThreadSyncronizationContext _context;
        private bool _running;
        private int _threadId;
        private ManualResetEventSlim _waitHandle = new ManualResetEventSlim(false);

        public ThreadWithContext()
        {
            _context = new ThreadSyncronizationContext(_waitHandle);
            _running = true;
            // Run returns at its first await, so the constructor does not wait for the worker, and
            // ThreadId reads 0 until Workflow has started.
            Run();
        }

        public void Dispose()
        {
            _running = false;
            // Setting the handle wakes a blocked Wait, so the loop runs one more pass and then
            // sees _running as false.
            _waitHandle.Set();
        }

        public int ThreadId
        {
            get { return _threadId; }
        }

        public void Send(Action action)
        {
            // After Dispose, actions are dropped without running and without any error.
            if (!_running) return;

            if (ReferenceEquals(_context, SynchronizationContext.Current))
            {
                action();
            }
            else
            {
                _context.Send(_ => action(), null);
            }
        }

        public void Post(Action action)
        {
            if (!_running) return;

            _context.Post(_ => action(), null);
        }

        private async void Run()
        {
            try
            {
                await Task.Factory.StartNew(Workflow, TaskCreationOptions.LongRunning | TaskCreationOptions.DenyChildAttach | TaskCreationOptions.HideScheduler);
            }
            catch
            {
                if (Debugger.IsAttached) Debugger.Break();

                throw;
            }
        }

        private void Workflow()
        {
            _threadId = Environment.CurrentManagedThreadId;
            _context.SetWorkingThread(_threadId);

            SynchronizationContext.SetSynchronizationContext(_context);

            while (_running)
            {
                _waitHandle.Wait();
                // Because the handle is reset before Process, a Set that arrives during Process
                // leaves it signalled, so that work is picked up on the next pass.
                _waitHandle.Reset();
                _context.Process();
            }
        }
    }
}
