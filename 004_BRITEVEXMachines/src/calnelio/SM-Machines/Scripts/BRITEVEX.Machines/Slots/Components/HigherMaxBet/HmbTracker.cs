/*
 * Keeps the higher max bet feature state. It moves between Off and On as the feature trigger
 * reports, and to InProgress and Completed as a tooltip is shown. Every state change raises
 * HmbStateUpdated with the previous and new state. IsHmbEnabled combines the On state with a
 * cooldown measured from the last completed show, which is stored in the settings object.
 */
using System;
using Core.Controllers.Infra;
using Core.Utils;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Settings;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbTracker : SlotComponentBase, IHmbTracker
    {
        private readonly IEventTrigger<HmbFeature> _hmbEventTrigger;
        private readonly HmbSettings _hmbSettings;
        private HmbState _state;
        
        public event Action<HmbState, HmbState> HmbStateUpdated = delegate { };

        public HmbTracker(IEventTrigger<HmbFeature> hmbEventTrigger, HmbSettings hmbSettings)
        {
            StateHmb = HmbState.Off;
            _hmbEventTrigger = hmbEventTrigger;
            _hmbSettings = hmbSettings;

            SubscribeTrigger();
        }
        
        /// <summary>
        /// Assigning the current value again raises no event.
        /// </summary>
        public HmbState StateHmb
        {
            get
            {
                return _state;
            }
            set
            {
                if (value != _state)
                {
                    var prevState = _state;
                    _state = value;
                    HmbStateUpdated(prevState, _state);
                }
            }
        }
        
        public bool IsHmbEnabled
        {
            // After a completed show the state is Completed, which the trigger handler never
            // changes, so within this class only the public setter can make it On again.
            get { return _state == HmbState.On && IsTooltipCooldownFinished(); }
        }

        public void ShowToolTipStart()
        {
            if (_state == HmbState.On)
            {
                StateHmb = HmbState.InProgress;
            }
        }

        public void ShowToolTipComplete()
        {
            if (_state == HmbState.InProgress)
            {
                StateHmb = HmbState.Completed;
                SetDateTimeTooltipWasShown();
            }
        }

        #region HmbFeature Trigger

        private void SubscribeTrigger()
        {
            _hmbEventTrigger.EventToRaise += OnFeatureUpdated;
        }

        private void UnsubscribeTrigger()
        {
            _hmbEventTrigger.EventToRaise -= OnFeatureUpdated;
        }

        protected override void OnDispose()
        {
            UnsubscribeTrigger();
        }
        
        /// <summary>
        /// Only Off to On and On to Off are handled; a report arriving while InProgress or
        /// Completed is ignored.
        /// </summary>
        private void OnFeatureUpdated(HmbFeature feature)
        {
            if (feature.HmbEnabled && _state == HmbState.Off)
            {
                StateHmb = HmbState.On;
                return;
            }

            if(!feature.HmbEnabled && _state == HmbState.On)
                StateHmb = HmbState.Off;
        }
        
        #endregion
        
        #region Methods

        private bool IsTooltipCooldownFinished()
        {
            // Strictly after: with a 24 hour cooldown and a show at noon UTC, the tooltip is
            // allowed again only after noon the next day.
            return DateTime.UtcNow.Ticks > (_hmbSettings.LastDateTimeHmbTooltipShown.Ticks + _hmbSettings.TooltipShowCooldown.Ticks);
        }

        private void SetDateTimeTooltipWasShown()
        {
            _hmbSettings.LastDateTimeHmbTooltipShown = DateTime.UtcNow;
        }

        #endregion
    }
}
