/*
 * Helpers for fire-and-forget tasks, background runs, and results that should never be delivered.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using XLog;

namespace Core.Utils
{
    public static class TaskExtensions
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TaskExtensions));

        public static Task AvoidUnobserved(this Task task)
        {
            // Reading Exception marks the failure as observed. A completed task whose result is
            // itself a task is followed into that inner task. Canceled tasks are ignored.
            task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    Log.Error("Unobserved task failed: " + t.Exception.GetBaseException());
                }
                else if (t.Status == TaskStatus.RanToCompletion && t is Task<Task> outer && outer.Result != null)
                {
                    outer.Result.AvoidUnobserved();
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
            // Returns the same task so that calls can be chained.
            return task;
        }

        public static Task<OperationResult<T>> TryOnBackgroundThread<T>(this Func<T> func, CancellationToken cancellationToken)
        {
            return AsyncOps.TryOnBackgroundThread(func, cancellationToken);
        }

        public static async Task<T> DontReturnIf<T>(this Task<T> task, Func<T, bool> dontReturn)
        {
            T result = await task;
            if (dontReturn(result))
            {
                // This task is never completed, so a result that matches dontReturn leaves the
                // returned task pending forever.
                await new TaskCompletionSource<T>().Task;
            }

            return result;
        }
    }
}
