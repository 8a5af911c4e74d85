/*
 * Animates a numeric progress value over a time, by a delta, to a target or between two values. It
 * keeps the last value and is disposable.
 */
using System;

namespace SYDENOR.Common.UI.Progress
{
    public interface IProgressAnimator : IDisposable
    {
        double LastValue { get; }

        void SetRespinRecoveryInitialValue(double value);

        void AnimateDelta(double delta, float time);

        void Animate(double to, float time);

        void Animate(double from, double to, float time);
    }
}
