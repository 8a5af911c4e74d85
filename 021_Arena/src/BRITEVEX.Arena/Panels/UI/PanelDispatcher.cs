/*
 * Counts outstanding Keep calls: IsBusy holds while any Keep lacks a matching Release, and Release
 * clamps the count at zero so surplus releases still leave it free.
 */
using System.Threading;

namespace BRITEVEX.Arena.Panels.UI
{
	public class PanelDispatcher
	{
		public void Keep()
		{
			Interlocked.Increment(ref _busyCount);
		}

		public void Release()
		{
			Interlocked.Decrement(ref _busyCount);
			if (_busyCount < 0)
			{
				_busyCount = 0;
			}
		}

		public bool IsFree
		{
			get { return _busyCount == 0; }
		}

		public bool IsBusy
		{
			get { return !IsFree; }
		}

		private int _busyCount;
	}
}
