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

        /// <summary>
        /// Observes the task's fault (logged) so a task nobody awaits never raises an unobserved exception;
        /// a task that returns a task (Task.Factory.StartNew of an async method) has its inner task observed too.
        /// </summary>
        public static Task AvoidUnobserved(this Task task)
        {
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
            return task;
        }

        /// <summary>
        /// Runs the function on a background thread (<see cref="AsyncOps.TryOnBackgroundThread{T}"/>).
        /// </summary>
        public static Task<OperationResult<T>> TryOnBackgroundThread<T>(this Func<T> func, CancellationToken cancellationToken)
        {
            return AsyncOps.TryOnBackgroundThread(func, cancellationToken);
        }

        /// <summary>
        /// The task's result, unless it matches <paramref name="dontReturn"/>: then the awaiting flow never resumes
        /// (a cancelled load ends the flow that waited for it).
        /// </summary>
        public static async Task<T> DontReturnIf<T>(this Task<T> task, Func<T, bool> dontReturn)
        {
            T result = await task;
            if (dontReturn(result))
            {
                await new TaskCompletionSource<T>().Task;
            }

            return result;
        }
    }
}
