/*
 * Turns a task-returning function or a plain action into a Task, logging any exception before
 * passing it on through the returned task.
 */
using XLog;
using Evtero;
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common
{
    public static class Observable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("Routine");

        private class Routine
        {
            public async Task<T1> FromAsyncAsync<T1>(Func<Task<T1>> asyncFunc)
            {
                try
                {
                    // An exception thrown by asyncFunc before it returns a task is caught here
                    // too, since the call happens inside the async method.
                    return await asyncFunc();
                }
                catch (Exception ex)
                {
                    Log.Error("Exception:", ex);
                    // The bare throw keeps the original stack trace, so the returned task faults
                    // with the same exception.
                    throw;
                }
            }

            public async Task<Unit> FromActionRoutine(Action action)
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Log.Error("Exception:", ex);
                    // Awaiting the faulted task rethrows ex, so the result faults and Unit.Nothing
                    // is returned only when the action succeeds.
                    await Task.FromException(ex);
                }
                return Unit.Nothing;
            }
        }

        public static Task<T1> FromAsync<T1>(Func<Task<T1>> asyncFunc)
        {
            return new Routine().FromAsyncAsync(asyncFunc);
        }

        public static Task<Unit> FromAction(Action action)
        {
            return new Routine().FromActionRoutine(action);
        }
    }
}
