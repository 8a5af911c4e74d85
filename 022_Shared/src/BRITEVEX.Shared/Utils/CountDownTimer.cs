/*
 * Counts down to an expiration time. On each timer interval, Count raises Tick with the time
 * remaining, or raises Expire and stops once that time is reached. The current time comes from the
 * injected date-time service when there is one, and from system UTC otherwise. Start and Stop
 * switch the GameTimer and the _isRunning flag together. ResetAndStart runs Count at once, before
 * starting, so subscribers see the remaining time without waiting a full interval.
 */
using Evtero;
using SYDENOR.Common.Time;
using System;

namespace SYDENOR.Common.Utils
{
	public class CountDownTimer : IDisposable, ICountDownTimer
	{
		private const int RefreshIntervalMs = 1000;

		private readonly IDateTimeService _dateTimeService;

		private readonly GameTimer _timer;

		private DateTime _expiration;

		private bool _isRunning;

		/// <summary>
		/// Expiration is now and the mode is manual, so the first Count after starting raises
		/// Expire.
		/// </summary>
		public CountDownTimer()
			: this(DateTime.UtcNow, CountDownMode.Manualy, RefreshIntervalMs, null, null)
		{
		}

		/// <summary>
		/// A default expiration is replaced by the service's current time, so dateTimeService must
		/// not be null in that case.
		/// </summary>
		public CountDownTimer(Game game, IDateTimeService dateTimeService, DateTime expiration = default(DateTime), CountDownMode countDownMode = CountDownMode.Manualy, int refreshIntervalMs = RefreshIntervalMs)
			: this((!(expiration == default(DateTime))) ? expiration : dateTimeService.UtcNow(), countDownMode, refreshIntervalMs, game, dateTimeService)
		{
		}

		public CountDownTimer(DateTime expiration, CountDownMode countDownMode = CountDownMode.Manualy, int refreshIntervalMs = RefreshIntervalMs, Game game = null, IDateTimeService dateTimeService = null)
		{
			_expiration = expiration;
			// With a game, the timer is given the game's FramePulse. Without one, the timer uses
			// its own constructor.
			_timer = ((game != null) ? new GameTimer(0f, refreshIntervalMs, game.FramePulse) : new GameTimer(0f, refreshIntervalMs));
			_dateTimeService = dateTimeService;
			// In Manualy mode the timer is stopped at once, so nothing fires until Start or
			// ResetAndStart is called.
			if (countDownMode == CountDownMode.Manualy)
			{
				Stop();
			}
			_timer.Elapsed += new Action(Count);
		}

		/// <summary>
		/// Events start with empty delegates, so they can be raised without a null check.
		/// </summary>
		public event Action<TimeSpan> Tick = delegate
		{
		};

		public event Action Expire = delegate
		{
		};

		public void Start()
		{
			_isRunning = true;
			_timer.Start();
		}

		public void Stop()
		{
			_timer.Stop();
			_isRunning = false;
		}

		public void ResetAndStart(DateTime expiration)
		{
			Reset(expiration);
			// If the timer is already running, only the expiration changes, and the next interval
			// picks it up.
			if (!_isRunning)
			{
				Count();
				Start();
			}
		}

		public void ResetAndStart(int duration)
		{
			// A duration of 5000 sets the expiration five seconds after the current time.
			DateTime expiration = (_dateTimeService?.UtcNow() ?? DateTime.UtcNow) + TimeSpan.FromMilliseconds(duration);
			ResetAndStart(expiration);
		}

		public void Reset(DateTime expiration)
		{
			_expiration = expiration;
		}

		/// <summary>
		/// Unlike ResetAndStart, this moves the expiration without starting the timer.
		/// </summary>
		public void ResetWithDuration(int durationMs)
		{
			DateTime dateTime = (_dateTimeService?.UtcNow() ?? DateTime.UtcNow) + TimeSpan.FromMilliseconds(durationMs);
			Reset(dateTime);
		}

		public void Dispose()
		{
			// A new delegate for the same method and instance compares equal, so this removes the
			// handler that the constructor added.
			_timer.Elapsed -= new Action(Count);
			Stop();
		}

		private void Count()
		{
			DateTime? serviceNow = _dateTimeService?.UtcNow();
			DateTime now = serviceNow.GetValueOrDefault();
			if (!serviceNow.HasValue)
			{
				now = DateTime.UtcNow;
			}
			// An expiration exactly equal to now counts as expired. Stop runs before Expire is
			// raised.
			if (_expiration <= now)
			{
				Stop();
				this.Expire();
				return;
			}
			this.Tick(_expiration - now);
		}
	}
}
