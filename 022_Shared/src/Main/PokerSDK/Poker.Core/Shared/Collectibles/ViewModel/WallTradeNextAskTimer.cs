/*
 * Counts down to a next ask time, raising Updated on each pulse tick and Finished once that time
 * passes. SetNextAskTime starts or stops ticking by adding or removing a frame-pulse handler; the
 * Countdown reads the remaining time and calls back on each update and on finish.
 */
using System;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Dal.Cache;
using BRITEVEX.Shared.Collectibles.Service;

using Evtero;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
	public class WallTradeNextAskTimer: IDisposable 
	{
		private readonly Countdown _timerCountdown;

        public event Action Updated = () => { };
		public event Action Finished = () => { };

		public string TimerText
		{
			get
			{
				return TimeFormatter.FormatTimeToEndFullHours((NextAskTime - DateTime.UtcNow).Ticks, "hh\\:mm\\:ss");
			}
		}

		public DateTime NextAskTime { get; private set; } = DateTime.MinValue;

		/// <summary>
		/// Call WithFramePulse before SetNextAskTime, because RestartTimer and StopAskTimer act on
		/// whichever pulse is held at that moment.
		/// </summary>
		private IFramePulse _framePulse = new ManualFramePulse();

		public WallTradeNextAskTimer()
		{
			_timerCountdown = new Countdown(() => NextAskTime - DateTime.UtcNow,
				 UpdateTimerText,
				 AskTimerFinished);
		}

		public WallTradeNextAskTimer WithFramePulse(IFramePulse gameFramePulse)
		{
			_framePulse = gameFramePulse;
			return this;
		}

		public void SetNextAskTime(DateTime time)
		{
			NextAskTime = time;

			if (IsActive)
			{
				RestartTimer();
			}
			else
			{
				StopAskTimer();
			}
		}

		public bool IsActive => NextAskTime > DateTime.UtcNow;

		private void AskTimerFinished()
		{
			StopAskTimer();
			Finished();
		}

		private void UpdateTimerText(TimeSpan timeSpan)
		{
			Updated();
		}

		private void RestartTimer()
		{
			// Removing before adding keeps at most one handler attached, even after repeated
			// restarts.
			_framePulse.FramePulsate -= PulseChanging;
			_framePulse.FramePulsate += PulseChanging;
		}

		private void StopAskTimer()
		{
			_framePulse.FramePulsate -= PulseChanging;
		}

		private void PulseChanging(float elapsed)
		{
			_timerCountdown?.Update();
		}

        public void Dispose()
        {
            // Resetting to empty lambdas lets later invocations do nothing without a null check.
            Updated = () => { };
            Finished = () => { };
			_framePulse.FramePulsate -= PulseChanging;
        }
    }
}
