using System;
using System.Collections.Generic;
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
    }
}
