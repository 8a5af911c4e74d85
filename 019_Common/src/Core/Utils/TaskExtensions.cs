using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace Core.Utils
{
    public static class TaskExtensions
    {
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
