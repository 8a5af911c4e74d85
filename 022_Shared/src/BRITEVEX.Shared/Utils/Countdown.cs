/*
 * Polled countdown. Each Update reads the remaining time and calls update only when the
 * whole-second count, rounded up, changes. It calls completed once when the time runs out, and any
 * positive time arms completed again.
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
			TimeSpan timeSpan = _getTime();
			long ticks = timeSpan.Ticks;
			if (ticks > 0)
			{
				_completedCalled = false;
				// Rounds up to whole seconds: 2.3 s gives 3, while exactly 2 s gives 2.
				long num = ticks / 10000000 + ((ticks % 10000000 > 0) ? 1 : 0);
				if (num != _prevSeconds)
				{
					_prevSeconds = num;
					_update(timeSpan);
				}
			}
			else if (_completed != null && !_completedCalled)
			{
				_completedCalled = true;
				_completed();
			}
		}
	}
}
