/*
 * Runs an async action while holding one slot of an AsyncSemaphore, and treats cancellation as a
 * quiet no-op that returns instead of throwing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nito.AsyncEx;
using XLog;

namespace SYDENOR.Common.Semaphore
{
    public static class SemaphoreExtensions
    {
        static readonly Logger Log = XLog.LogManager.Default.GetLogger(nameof(SemaphoreExtensions));

        public static async Task ExecuteConcurrently(
            this AsyncSemaphore semaphore, 
            Func<Task> action, 
            CancellationToken token)
        {
            try
            {
                await semaphore.WaitAsync(token);
            }
            catch (OperationCanceledException)
            {
                Log.Trace("Cancel concurrent execution");
                // No slot was acquired on this path, so nothing is released.
                return;
            }

            try
            {
                // The token may be cancelled between acquiring the slot and this check; the action
                // is then skipped, but the slot is still released.
                if (!token.IsCancellationRequested)
                {
                    await action();
                }
            }
            finally
            {
                // Releases even when the action throws; the exception still propagates to the
                // caller.
                semaphore.Release();
            }
        }

        public static async Task<T> ExecuteConcurrently<T>(
            this AsyncSemaphore semaphore,
            Func<Task<T>> action,
            CancellationToken token)
        {
            try
            {
                await semaphore.WaitAsync(token);
            }
            catch (OperationCanceledException)
            {
                Log.Trace("Cancel concurrent execution");
                // Cancellation yields default(T), which callers cannot tell apart from an action
                // that returned default(T).
                return default(T);
            }

            try
            {
                if (!token.IsCancellationRequested)
                {
                    return await action();
                }
            }
            finally
            {
                semaphore.Release();
            }

            return default(T);
        }
    }
}
