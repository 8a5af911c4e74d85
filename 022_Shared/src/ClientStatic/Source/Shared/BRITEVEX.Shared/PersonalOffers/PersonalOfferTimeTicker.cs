/*
 * Counts down to a personal offer's end time and reports the remaining time on each frame. SetData
 * stores the offer id and end time. If the end time is still in the future, it builds a Countdown
 * and subscribes to the current frame pulse. Each pulse updates the countdown, which calls back
 * UpdateTimer with the remaining time and OnTimerEnded at the end; the end handler drops the pulse
 * subscription. Call SetFramePulse before SetData, because the subscription goes to whichever
 * pulse is set when the timer starts.
 */
using System;
using Evtero;
using BRITEVEX.PersonalOffers.API;
using BRITEVEX.PersonalOffers.API.Model;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Shared.PersonalOffers
{
    public class PersonalOfferTimeTicker : IPersonalOfferTimeTicker
    {
        public string OfferId => _offerId;
        private DateTime FinishDateTime { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Active only while the end time is strictly after the current UTC time; with the default
        /// MinValue it is never active.
        /// </summary>
        private bool IsActive => FinishDateTime > DateTime.UtcNow;

        private Countdown _timerCountdown;

        private string _offerId;

        private IFramePulse _framePulse = new ManualFramePulse();
        
        private TimeSpan _currentTimeSpan = TimeSpan.Zero;
        public TimeSpan CurrentTimeSpan => _currentTimeSpan;

        public void SetData(PersonalOfferModel offer)
        {
            _offerId = offer.OfferId;
            SetFinishTime(offer.EndTime);
        }
        
        private void SetFinishTime(DateTime time)
        {
            FinishDateTime = time;
            
            // An end time that has already passed starts no new timer.
            if (IsActive)
            {
                StartNewTimer();
            }
        }

        public void SetFramePulse(IFramePulse gameFramePulse)
        {
            _framePulse = gameFramePulse;
        }

        private void StartNewTimer()
        {
            // Unsubscribing first keeps repeated SetData calls from adding a second handler to the
            // same pulse.
            StopExistingTimer();
            // The lambda reads FinishDateTime on every call, so it always uses the latest end time
            // that was set.
            _timerCountdown = new Countdown(() => FinishDateTime - DateTime.UtcNow, UpdateTimer, OnTimerEnded);
            _framePulse.FramePulsate += PulseChanging;
        }
        
        public event Action<TimeSpan> Updated = (TimeSpan) => { };
        public event Action Ended = () => { };

        private void UpdateTimer(TimeSpan timeSpan)
        {
            _currentTimeSpan = timeSpan;
            Updated(timeSpan);
        }

        private void OnTimerEnded()
        {
            StopExistingTimer();
            Ended();
        }

        private void StopExistingTimer()
        {
            _framePulse.FramePulsate -= PulseChanging;
        }

        private void PulseChanging(float elapsed)
        {
            _timerCountdown?.Update();
        }
    }
}
