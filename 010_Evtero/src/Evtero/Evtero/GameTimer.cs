using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero
{
	/// <summary>
	/// A timer counted in game frames: it fires Elapsed after the first interval and then every interval
	/// (once only when the interval is 0). Times are in milliseconds.
	/// </summary>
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

		/// <summary>Periodic fires every interval; the other modes (names of other versions) fire once.</summary>
		public enum TimerMode
		{
			Periodic,
			// The plain repeating timer (TopPanel's auto-hide timer stops itself in its Elapsed handler).
			Normal = Periodic,
			OneShot,
			Single = OneShot,
			Once = OneShot,
			TimeLeft = OneShot,
			RunOnceStoppable = OneShot,
			// LobbyBanner's poster rotation: fires every interval.
			Repeatable = Periodic,
			// TournamaniaPopupController's history and list refresh timers: fire every interval.
			Loop = Periodic,
			// CurrentRaffleState's draw countdown: updates the time left every interval until the draw.
			LastTime = Periodic,
			// the expirable feature icons' one-second countdown (ExpirableFeatureIconControllerBase): fires every interval.
			Repeat = Periodic,
			// SlotoClubTimerPresenter's club countdown: updated by the frame pulse every interval.
			PulseUpdate = Periodic,
			// ThankYouPopup's auto-close: fires once.
			Singular = OneShot,
			// HiddenObjectIconController's feature countdown: updates the time left every second until it stops the timer.
			CountDown = Periodic,
			// RafflesIconController's icon countdown: fires every second for as long as the icon lives.
			EndlessLoop = Periodic,
			// GameIconFavoritesView's and InAppImagePopup's one-off delays: fire once.
			SingleShot = OneShot,
			TimerOnce = OneShot
		}

		public GameTimer(float interval, TimerMode mode) : this(interval, null, mode)
		{
		}

		/// <summary>The form with the interval as a double (PushNotificationInstructionPopup's).</summary>
		public GameTimer(double interval, TimerMode mode) : this((float)interval, null, mode)
		{
		}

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

		/// <summary>
		/// Stops the timer and sets it back to its first interval; Start counts from there.
		/// </summary>
		public void Reset()
		{
			Stop();
			_left = _firstInterval;
		}

		/// <summary>
		/// Sets the time to the next Elapsed.
		/// </summary>
		public void ResetTo(float firstInterval)
		{
			_firstInterval = firstInterval;
			_left = firstInterval;
		}

		/// <summary>
		/// Raises Elapsed now, the interval running on as it was (SlotoClubTimerPresenter shows its countdown at once).
		/// </summary>
		public void Fire()
		{
			if (Elapsed != null)
				Elapsed();
		}

		private void OnPulse(float frameTime)
		{
			_left -= frameTime;
			if (_left > 0)
				return;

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

		/// <summary>
		/// A task that ends after the given game time has passed in frames of the pulser (or is cancelled).
		/// </summary>
		public static Task Wait(float milliseconds, IFramePulse pulser, CancellationToken token)
		{
			pulser = pulser ?? _defaultPulser;
			if (pulser == null)
				return Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, milliseconds)), token);

			var completion = new TaskCompletionSource<bool>();
			var timer = new GameTimer(milliseconds, 0, pulser);
			CancellationTokenRegistration registration = default(CancellationTokenRegistration);
			timer.Elapsed += () =>
			{
				registration.Dispose();
				completion.TrySetResult(true);
			};
			if (token.CanBeCanceled)
			{
				registration = token.Register(() =>
				{
					timer.Stop();
					completion.TrySetCanceled();
				});
			}
			return completion.Task;
		}
	}
}
