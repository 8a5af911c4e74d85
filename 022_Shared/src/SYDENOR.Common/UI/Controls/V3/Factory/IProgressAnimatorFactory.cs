/*
 * Creates a progress animator from a frame pulse, an initial value and a value callback. Optional
 * start and end callbacks can be passed, and an alwaysAnim flag defaults to false.
 */
using Evtero;
using SYDENOR.Common.UI.Progress;
using System;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public interface IProgressAnimatorFactory
    {
        IProgressAnimator Create(IFramePulse framePulse, double initialValue, Action<double> valueChangedAction,
            Action onStart = null, Action onEnd = null, bool alwaysAnim = false);
    }
}
