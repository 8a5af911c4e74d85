/*
 * Awaits a task, optionally letting a token end the wait: when condition is true and the token
 * fires first, OperationCanceledException is thrown while the task itself keeps running.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.UI
{
	public static class CancellableTaskExtensions
	{
		public static async Task<T> WithCancellationIf<T>(this Task<T> task, CancellationToken token, bool condition)
		{
			if (condition)
			{
				var cancelled = new TaskCompletionSource<bool>();
				using (token.Register(() => cancelled.TrySetCanceled(token)))
				{
					if (await Task.WhenAny(task, cancelled.Task) != task)
						token.ThrowIfCancellationRequested();
				}
			}
			// Reached when the task finished first or no cancellation applies, so its result or
			// exception surfaces here.
			return await task;
		}
	}
}
