/*
 * Cancel cancels the current source and swaps in a fresh one, so Token is usable again afterwards.
 */
using System.Threading;

namespace SYDENOR.Common.Utils
{
	public class RepeatableCancellationTokenSource
	{
		private CancellationTokenSource _cts;

		public CancellationToken Token { get { return _cts.Token; } }

		public RepeatableCancellationTokenSource()
		{
			_cts = new CancellationTokenSource();
		}
		public void Cancel()
		{
			_cts.Cancel();
			_cts = new CancellationTokenSource();
		}
	}
}
