using System;
using Evtero;
using Evtero.Ext.Utils;

namespace SYDENOR.Common.UI.Progress
{
    /// <summary>
    /// The progress animator ProgressAnimatorFactory hands out: counts a shown value towards its target over the
    /// frames of a pulse (Evtero's ProgressAnimator), keeping the target so that a delta adds to where the value is going.
    /// </summary>
    public class SmProgressAnimator : IProgressAnimator
    {
        private readonly ProgressAnimator _animator;
        private double _target;

        /// <param name="alwaysAnim">Whether a drop is counted down over time too (true) or shown at once (false).</param>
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
            _target = value;
            _animator.SetRespinRecoveryInitialValue(value);
        }

        public void AnimateDelta(double delta, float time)
        {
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
