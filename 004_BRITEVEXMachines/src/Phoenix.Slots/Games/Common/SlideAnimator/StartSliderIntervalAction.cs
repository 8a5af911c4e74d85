/*
 * Wraps the start of a SlideAnimator in an interval action. The first Update after Begin calls
 * StartSliderAction with the stored values, and later Updates only poll the slider state. End
 * interrupts the slider if this run started it. When waiting is enabled, the returned flag stays
 * false through acceleration until the slider reports Loop.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Types;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator
{
    public class StartSliderIntervalAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        #region constructors

        public StartSliderIntervalAction(
            SlideAnimator slider,
            IReadOnlyList<IReadOnlyList<string>> startValues,
            bool needWaitToStart = false)
        {
            _slider = slider;
            _startValues = startValues;
            _needWaitToStart = needWaitToStart;
        }

        #endregion constructors

        #region methods

        public override void Begin()
        {
            base.Begin();
            // Cleared on each Begin so that a reused action starts the slider again on its next
            // first Update.
            _isSliderStarted = false;
        }

        public override void End()
        {
            if (_isSliderStarted)
            {
                // Interupt detaches the animator handlers and puts the slider back to Idle, so
                // ending this action also ends the slide animation it started.
                _slider.Interupt();
            }

            base.End();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            if (!_isSliderStarted)
            {
                _slider.StartSliderAction(_startValues);
                _isSliderStarted = true;
            }

            return
                !_needWaitToStart ||
                _slider.CurrentState == SliderState.Loop // дождались пока закончится акселерейт.
            ;
        }

        #endregion methods

        #region members

        private readonly SlideAnimator _slider;
        private readonly IReadOnlyList<IReadOnlyList<string>> _startValues;
        /// <summary>
        /// Будет ли ждать экшн того что бы слайдер стартанул
        /// Использует в тех случаях когда необходимо
        /// </summary>
        private readonly bool _needWaitToStart;
        private bool _isSliderStarted;

        #endregion members
    }
}
