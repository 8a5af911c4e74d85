/*
 * Animates a numeric value over time and reports every intermediate value through a callback. It
 * keeps the last target value, so relative and absolute requests both continue from it. It holds
 * at most one Animator on the frame pulse and replaces it whenever a new animation starts.
 */
using System;
using Evtero;
using Evtero.Ext.Utils;
using Evtero.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Utils {
    public class TxtProgressAnimatorWithCountdown : IDisposable {
        #region Fields

        private readonly IFramePulse _framePulse;
        private readonly Action<double> _valueChangedAction;
        private readonly Action _onStart;
        private readonly Action _onEnd;
        private double _lastValue;
        private Animator _animator;

        #endregion

        #region Ctor

        public TxtProgressAnimatorWithCountdown(IFramePulse framePulse, double initialValue,
            Action<double> valueChangedAction, Action onStart = null, Action onEnd = null)
        {
            _framePulse = framePulse;
            _lastValue = initialValue;
            _valueChangedAction = valueChangedAction;
            _onStart = onStart;
            _onEnd = onEnd;
        }

        #endregion

        #region Methods

        public void SetRespinRecoveryInitialValue(double value) {
            _lastValue = value;
        }
        /// <summary>
        /// Example: with a last value of 10, a delta of 5 animates from 10 to 15, and the next
        /// delta starts from 15.
        /// </summary>
        public void AnimateDelta(double delta, float time) {
            Animate(_lastValue, _lastValue + delta, time);
        }

        public void Animate(double to, float time) {
            Animate(_lastValue, to, time);
        }

        public void Animate(double from, double to, float time) {
            // Starting a new animation disposes the running one, so two animations never report
            // values at the same time.
            if (_animator != null) {
                _animator.Dispose();
                _animator = null;
            }

            _onStart?.Invoke();

            var value = to - from;
            var last = from;

            _animator = new Animator(_framePulse);
            // The interpolation runs from 0 to the difference, and each step adds its value to the
            // start. Going from 10 to 15, a step of 2.5 reports 12.5.
            _animator.Interpolation(time, 0d, value, f => {
                var nextValue = last + f;
                _valueChangedAction.Invoke(nextValue);
                // onEnd fires on any step within 1e-5 of the target, not only on the final one.
                if (_onEnd != null && Math.Abs(nextValue - to) < 1e-5f) {
                    _onEnd.Invoke();
                }
            }, MathHelper.LinearInterpolation);

            // The target is stored at once, before the animation finishes. A new call made midway
            // therefore starts from the target, not from the displayed value.
            _lastValue = to;
        }

        public void Dispose() {
            if (_animator != null) {
                _animator.Dispose();
            }
        }

        #endregion
    }
}
