/*
 * Adds awaitable helpers over Nito.AsyncEx primitives: a semaphore wait that gives the slot back
 * if cancellation arrives after it is acquired, a wait that returns a disposable releaser, and an
 * upgrade from a read lock to a write lock.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Utils;
using Nito.AsyncEx;

namespace SYDENOR.Common
{
	public static class AsyncExtensions
	{
		public static async Task ProperWaitAsync(this AsyncSemaphore semaphore, CancellationToken cancellationToken)
		{
			try
			{
				await semaphore.WaitAsync(cancellationToken);
			}
			catch (OperationCanceledException)
			{
				throw;
			}

			// If the token was cancelled after the slot was already granted, the slot is released
			// before throwing, so the semaphore count is not lost.
			if (cancellationToken.IsCancellationRequested)
			{
				semaphore.Release();
				throw new OperationCanceledException();
			}
		}

		public static async Task<IDisposable> WaitEx(this AsyncSemaphore semaphore, CancellationToken cancellationToken = default(CancellationToken))
		{
			await semaphore.WaitAsync(cancellationToken);
			return new DisposableSource(semaphore.Release);
		}

		public static Task<IDisposable> UpgradeFromReadLockFast(this AsyncReaderWriterLock rwLock, IDisposable readLock)
		{
			var result = rwLock.WriterLockAsync();
			readLock.Dispose();	// it is disposed before we acqurie actual lock but it doesn't matter in our case
			return result;
		}
	}
}
