/*
 * TimerData carries a duration in milliseconds. The presenter starts a countdown that ends that
 * long after the current UTC time and shows the full duration at once. On each tick it shows the
 * remaining time, clamped at zero. On expiry it stops the timer and completes; disposal also stops
 * the timer and detaches both handlers. The view always receives the time as TimeSpan ticks,
 * formatted by the injected formatter.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Time;
using SYDENOR.Common.Utils;
using BRITEVEX.Viper.Extensions.Timer.View;

namespace BRITEVEX.Viper.Extensions.Timer.Presenter
{
    public class TimerData
    {
        public TimerData(float duration)
        {
            Duration = duration;
        }

        /// <summary>
        /// Milliseconds, as converted with TimeSpan.FromMilliseconds in SetupTimer.
        /// </summary>
        public float Duration { get; }
    }
    
    public class TimerPresenter : PresenterBase
    {
        private readonly ICountDownTimer _timer;
        private readonly TimerData _data;
        private readonly ITimeFormatter _timeFormatter;
        private readonly ITimerView _timerView;
        private readonly IDateTimeService _dateTimeService;

        public TimerPresenter(ICountDownTimer timer, TimerData timerData, ITimeFormatter timeFormatter, ITimerView view, IDateTimeService dateTimeService)
        {
            _timer = timer;
            _data = timerData;
            _timeFormatter = timeFormatter;
            _timerView = view;
            _dateTimeService = dateTimeService;
        }
        
        protected override Task OnInitialize()
        {
            // SetupTimer shows the first value directly, and Subscribe then attaches the handlers
            // for the ticks that follow.
            SetupTimer();
            Subscribe();
            return Task.CompletedTask;
        }

        protected override void OnDispose()
        {
            _timer.Stop();
            Unsubscribe();
        }

        private void SetupTimer()
        {
            // Uses the system clock when no date-time service was injected.
            DateTime current = _dateTimeService?.UtcNow() ?? DateTime.UtcNow;
            DateTime end = current + TimeSpan.FromMilliseconds(_data.Duration);
            _timer.ResetAndStart(end);
            // For example, a Duration of 90000 gives 90 seconds, which is 900,000,000 ticks handed
            // to the formatter.
            UpdateView(TimeSpan.FromMilliseconds(_data.Duration).Ticks);
        }

        private void Subscribe()
        {
            _timer.Tick += OnTimerUpdated;
            _timer.Expire += OnTimerExpired;
        }

        private void Unsubscribe()
        {
            _timer.Tick -= OnTimerUpdated;
            _timer.Expire -= OnTimerExpired;
        }

        private void OnTimerUpdated(TimeSpan timeSpan)
        {
            // A negative remaining time, such as a late tick after the end, is shown as zero.
            TimeSpan time = timeSpan < TimeSpan.Zero ? TimeSpan.Zero : timeSpan;
            UpdateView(time.Ticks);
        }

        private void OnTimerExpired()
        {
            _timer.Stop();
            Complete();
        }

        private void UpdateView(long time)
        {
            _timerView.SetTimer(_timeFormatter.FormatTime(time));
        }
    }
}
