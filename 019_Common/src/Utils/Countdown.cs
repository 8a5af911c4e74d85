/*
 * Polls a remaining-time source, calls update only when the rounded-up whole-second count changes,
 * and calls completed once after time runs out.
 */
using System;

namespace SYDENOR.Common.Utils
{
	public class Countdown
	{
		private readonly Func<TimeSpan> _getTime;
		private readonly Action<TimeSpan> _update;
		private readonly Action _completed;

		private long _prevSeconds;
		private bool _completedCalled;

		public Countdown(Func<TimeSpan> getTime, Action<TimeSpan> update, Action completed = null)
		{
			_getTime = getTime;
			_update = update;
			_completed = completed;
		}

		public void Update()
		{
			TimeSpan remainTime = _getTime.Invoke();
			long remainTicks = remainTime.Ticks;
			if (remainTicks > 0)
			{
				// Re-arms completion in case the time source becomes positive again.
				_completedCalled = false;

				// Rounds up, so 2.3 s gives 3, and update fires again only when the count drops to
				// 2.
				long remainSeconds = (remainTicks / TimeSpan.TicksPerSecond) + (remainTicks % TimeSpan.TicksPerSecond > 0 ? 1 : 0);
				if (remainSeconds != _prevSeconds)
				{
					_prevSeconds = remainSeconds;
					_update.Invoke(remainTime);
				}
			}
			else
			{
				if (_completed != null
					&& !_completedCalled)
				{
					_completedCalled = true;
					_completed.Invoke();
				}
			}
		}
	}
}
