/*
 * Runs a function on the thread pool and reports a value only if the token wasn't canceled before,
 * during or after the run. Other exceptions propagate.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace Core.Utils
{
    public static class AsyncOps
    {
        public static async Task<OperationResult<T>> TryOnBackgroundThread<T>(Func<T> func, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return new OperationResult<T>();
            }

            T result;
            try
            {
                result = await TaskUtils.Run(func, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                return new OperationResult<T>();
            }

            if (cancellationToken.IsCancellationRequested)
            {
                (result as IDisposable)?.Dispose();
                return new OperationResult<T>();
            }

            return new OperationResult<T>(result);
        }
    }
}
