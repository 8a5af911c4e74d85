/*
 * Wraps a ProgressAnimator and remembers the last requested target separately from the animated
 * LastValue, so deltas build on targets rather than on the value currently shown.
 */
using System;
using Evtero;
using Evtero.Ext.Utils;

namespace SYDENOR.Common.UI.Progress
{
    public class SmProgressAnimator : IProgressAnimator
    {
        private readonly ProgressAnimator _animator;
        /// <summary>
        /// The last value asked for, which can be ahead of LastValue while an animation is still
        /// running.
        /// </summary>
        private double _target;

        public SmProgressAnimator(IFramePulse framePulse, double initialValue, Action<double> valueChangedAction, Action onStart = null, Action onEnd = null, bool alwaysAnim = false)
        {
            _animator = new ProgressAnimator(framePulse, initialValue, valueChangedAction, onStart, onEnd, alwaysAnim);
            _target = initialValue;
        }

        public double LastValue
        {
            get { return _animator.LastValue; }
        }

        public void SetRespinRecoveryInitialValue(double value)
        {
            // Resets the target as well, so later deltas start from the recovered value.
            _target = value;
            _animator.SetRespinRecoveryInitialValue(value);
        }

        public void AnimateDelta(double delta, float time)
        {
            // Example: starting at 0, Animate(100) followed by AnimateDelta(50) during that
            // animation targets 150, animating from the current LastValue rather than from 100.
            Animate(_target + delta, time);
        }

        public void Animate(double to, float time)
        {
            Animate(_animator.LastValue, to, time);
        }

        public void Animate(double from, double to, float time)
        {
            _target = to;
            _animator.Animate(from, to, time);
        }

        public void Dispose()
        {
            _animator.Dispose();
        }
    }
}
