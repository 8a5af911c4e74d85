/*
 * Helpers for waiting without rethrowing, abandoning an await on cancellation, wrapping a result
 * and bounding an await by a timeout.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace SYDENOR.Common.Utils
{
	public static class TaskExtensions
	{
		public static void WaitSafe(this Task task)
		{
			// WhenAny completes when the task does, even if the task faults, so Wait does not
			// throw the task's exception.
			Task.WhenAny(task).Wait();
		}

		public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
		{
			// The continuation is cancelled with the token, so this await throws on cancellation;
			// otherwise the task is finished and its result is read.
			await task.ContinueWith(t => { }, cancellationToken, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);

			return await task;
		}
		
		public static async Task<OperationResult<T>> AsOperationResult <T> (this Task<T> task)
		{
			T result = await task;
			
			return new OperationResult<T> (result);
		}
		
		public static async Task<T> WithTimeout<T>(
			this Task<T> task, 
			TimeSpan timeout,
			CancellationToken token)
		{
			if (timeout == TimeSpan.Zero)
				throw new ArgumentOutOfRangeException("timeout", "Can't be zero");
			
			var cts = new CancellationTokenSource ();
			var tokenSrc = CancellationTokenSource.CreateLinkedTokenSource (cts.Token, token);

			if (await Task.WhenAny(task, Task.Delay (timeout, tokenSrc.Token)) == task)
			{
				// Stops the pending delay. On both branches, caller cancellation yields default(T)
				// instead of a result or TimeoutException.
				cts.Cancel ();

				if (token.IsCancellationRequested)
					return default(T);
				
				return await task;
			}
			else
			{
				if (token.IsCancellationRequested)
					return default (T);
				
				throw new TimeoutException ();
			}
		}
	}
}
