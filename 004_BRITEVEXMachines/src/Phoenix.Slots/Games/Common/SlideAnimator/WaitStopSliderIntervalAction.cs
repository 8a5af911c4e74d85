/*
 * Wraps the stop of a SlideAnimator in an interval action. The first Update passes the win values
 * to StopSlider, and the action then returns true only once the slider's deceleration has brought
 * it back to Idle.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Types;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator
{
    public class WaitStopSliderIntervalAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        #region constructors

        public WaitStopSliderIntervalAction(SlideAnimator slider, IReadOnlyList<string> winValues)
        {
            _slider = slider;
            _winValues = winValues;
        }

        #endregion constructors

        #region methods

        public override void Begin()
        {
            _begunStopedProcess = false;
            base.Begin();
        }

        public override void End()
        {
            // Interrupts whenever stopping was begun or the slider is still running, which leaves
            // it Idle with its animator handlers removed.
            if (_begunStopedProcess || _slider.CurrentState != SliderState.Idle)
            {
                _slider.Interupt();
            }

            base.End();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            if (!_begunStopedProcess)
            {
                // StopSlider throws InvalidOperationException unless the slider is in Loop, so
                // this action must run only after the slider has finished accelerating.
                _slider.StopSlider(_winValues);
                _begunStopedProcess = true;
            }

            return _slider.CurrentState == SliderState.Idle;
        }

        #endregion methods

        #region members

        private readonly SlideAnimator _slider;
        private readonly IReadOnlyList<string> _winValues;

        private bool _begunStopedProcess;

        #endregion members
    }
}
