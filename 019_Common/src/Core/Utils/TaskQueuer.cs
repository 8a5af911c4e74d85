/*
 * Limits how many async operations run at once with a semaphore; callers beyond the limit wait for
 * a slot.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Utils
{
    public class TaskQueuer
    {
        private readonly SemaphoreSlim _slots;

        public TaskQueuer(int maxParallelTasks)
        {
            // Values below 1 are raised to 1; for example, 0 allows one task at a time.
            _slots = new SemaphoreSlim(Math.Max(1, maxParallelTasks));
        }

        public async Task<T> PerformInQueue<T>(Func<Task<T>> func, CancellationToken cancellationToken = default(CancellationToken), T cancelledResult = default(T))
        {
            try
            {
                await _slots.WaitAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Canceled while waiting: func never runs and no slot is held, so nothing is
                // released.
                return cancelledResult;
            }

            try
            {
                return await func().ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                return cancelledResult;
            }
            finally
            {
                _slots.Release();
            }
        }
    }
}
