/*
 * Holds one SemaphoreSlim with a single slot, so only one caller passes at a time, and disposing
 * the holder disposes the semaphore.
 */
namespace BRITEVEX.Shared.Collectibles.Service
{
    using System;
    using System.Threading;

    public class SlotoCardsSingleFlowLock : IDisposable
    {
        public readonly SemaphoreSlim Lock = new SemaphoreSlim(1, 1);

        public void Dispose()
        {
            Lock.Dispose();
        }
    }
}
