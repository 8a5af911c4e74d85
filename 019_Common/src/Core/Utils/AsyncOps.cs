using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace Core.Utils
{
    /// <summary>
    /// Work that may be cancelled, answered as an operation result: completed with the value, or cancelled.
    /// </summary>
    public static class AsyncOps
    {
        /// <summary>
        /// Runs <paramref name="func"/> on a background thread. The result is cancelled when the token is cancelled
        /// before it starts or by the time it ends (a value made in vain is disposed when it can be).
        /// </summary>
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
