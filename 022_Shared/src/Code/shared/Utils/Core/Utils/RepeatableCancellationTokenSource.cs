/*
 * Wraps a CancellationTokenSource that is replaced after each Cancel. Token then yields a fresh,
 * uncancelled token, while tokens handed out earlier stay cancelled.
 */
using System;
using System.Threading;

namespace SYDENOR.Common.Utils
{
	public class RepeatableCancellationTokenSource : IDisposable
	{
		private CancellationTokenSource _cts;

		public CancellationToken Token => _cts.Token;

		public RepeatableCancellationTokenSource()
		{
			_cts = new CancellationTokenSource();
		}

		public void Cancel()
		{
			_cts.Cancel();
			_cts = new CancellationTokenSource();
		}

		public void Dispose()
		{
			// Only the current source is disposed.
			_cts.Dispose();
		}
	}
}
