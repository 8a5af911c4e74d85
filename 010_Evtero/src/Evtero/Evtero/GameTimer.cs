/*
 * Counts down in milliseconds on frame pulses rather than wall-clock time. While running, it
 * subtracts each pulse's frame time from the remaining time and raises Elapsed on reaching zero. A
 * positive interval repeats; zero makes a one-shot. A static default pulser serves timers built
 * without one and the Wait helpers, which wrap a one-shot timer in a Task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero
{
	public class GameTimer : IDisposable
	{
		private static IFramePulse _defaultPulser;

		private readonly IFramePulse _pulser;
		private float _firstInterval;
		private readonly float _interval;
		private float _left;
		private bool _running;

		public GameTimer(float interval) : this(interval, interval, null)
		{
		}

		public GameTimer(float firstInterval, float interval) : this(firstInterval, interval, null)
		{
		}

		public GameTimer(float interval, IFramePulse pulser) : this(interval, interval, pulser)
		{
		}

		public enum TimerMode
		{
			Periodic,
			Normal = Periodic,
			OneShot,
			Single = OneShot,
			Once = OneShot,
			TimeLeft = OneShot,
			RunOnceStoppable = OneShot,
			Repeatable = Periodic,
			Loop = Periodic,
			LastTime = Periodic,
			Repeat = Periodic,
			PulseUpdate = Periodic,
			Singular = OneShot,
			CountDown = Periodic,
			EndlessLoop = Periodic,
			SingleShot = OneShot,
			TimerOnce = OneShot
		}

		public GameTimer(float interval, TimerMode mode) : this(interval, null, mode)
		{
		}

		public GameTimer(double interval, TimerMode mode) : this((float)interval, null, mode)
		{
		}

		/// <summary>
		/// Any mode equal to Periodic repeats with the same interval; any other value gives
		/// interval 0, a one-shot timer.
		/// </summary>
		public GameTimer(float interval, IFramePulse pulser, TimerMode mode)
			: this(interval, mode == TimerMode.Periodic ? interval : 0, pulser)
		{
		}

		public GameTimer(float firstInterval, float interval, IFramePulse pulser)
		{
			_firstInterval = firstInterval;
			_interval = interval;
			_pulser = pulser ?? _defaultPulser;
			if (_pulser == null)
				throw new InvalidOperationException("GameTimer needs a frame pulse: pass one or set GameTimer.SetDefaultPulser");
			Start();
		}

		public static IFramePulse DefaultPulser
		{
			get { return _defaultPulser; }
		}

		public static void SetDefaultPulser(IFramePulse pulser)
		{
			_defaultPulser = pulser;
		}

		public event Action Elapsed;

		public bool IsRunning
		{
			get { return _running; }
		}

		public void Start()
		{
			if (_running)
				return;

			_running = true;
			// Start reloads the first interval, so a Stop and Start pair restarts the full
			// countdown.
			_left = _firstInterval;
			_pulser.FramePulsate += OnPulse;
		}

		public void Stop()
		{
			if (!_running)
				return;

			_running = false;
			_pulser.FramePulsate -= OnPulse;
		}

		public void Reset()
		{
			Stop();
			_left = _firstInterval;
		}

		public void ResetTo(float firstInterval)
		{
			_firstInterval = firstInterval;
			// The running state is kept, so a running timer fires after the new first interval.
			_left = firstInterval;
		}

		public void Fire()
		{
			if (Elapsed != null)
				Elapsed();
		}

		private void OnPulse(float frameTime)
		{
			// Overshoot carries over: with interval 100 and 30 ms frames, the remaining time runs
			// 70, 40, 10, -20, fires, then resumes at 80. One pulse fires at most once, however
			// long the frame.
			_left -= frameTime;
			if (_left > 0)
				return;

			// A zero or negative interval stops the timer after its first firing.
			if (_interval > 0)
				_left += _interval;
			else
				Stop();

			if (Elapsed != null)
				Elapsed();
		}

		public void Dispose()
		{
			Stop();
			Elapsed = null;
		}

		public static Task Wait(float milliseconds)
		{
			return Wait(milliseconds, _defaultPulser, CancellationToken.None);
		}

		public static Task Wait(TimeSpan time)
		{
			return Wait((float)time.TotalMilliseconds, _defaultPulser, CancellationToken.None);
		}

		public static Task Wait(float milliseconds, IFramePulse framePulse)
		{
			return Wait(milliseconds, framePulse, CancellationToken.None);
		}

		public static Task Wait(TimeSpan time, IFramePulse pulser)
		{
			return Wait((float)time.TotalMilliseconds, pulser, CancellationToken.None);
		}

		public static Task Wait(TimeSpan time, IFramePulse pulser, CancellationToken token)
		{
			return Wait((float)time.TotalMilliseconds, pulser, token);
		}

		public static Task Wait(float milliseconds, CancellationToken token, IFramePulse pulser = null)
		{
			return Wait(milliseconds, pulser, token);
		}

		public static Task Wait(float milliseconds, IFramePulse pulser, CancellationToken token)
		{
			pulser = pulser ?? _defaultPulser;
			if (pulser == null)
				return Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, milliseconds)), token);

			var completion = new TaskCompletionSource<bool>();
			// A wait of zero or less fires on the first pulse, because the remaining time is
			// already at or below zero.
			var timer = new GameTimer(milliseconds, 0, pulser);
			CancellationTokenRegistration registration = default(CancellationTokenRegistration);
			timer.Elapsed += () =>
			{
				// The lambda reads the registration when it fires, so the one assigned below is
				// the one disposed.
				registration.Dispose();
				completion.TrySetResult(true);
			};
			if (token.CanBeCanceled)
			{
				registration = token.Register(() =>
				{
					// Cancelling unhooks the timer from the pulser before marking the task
					// cancelled.
					timer.Stop();
					completion.TrySetCanceled();
				});
			}
			return completion.Task;
		}
	}
}
