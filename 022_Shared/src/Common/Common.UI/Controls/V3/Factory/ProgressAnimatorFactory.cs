/*
 * Creates an SmProgressAnimator, passing through unchanged the frame pulse, initial value, change
 * callback, optional start and end callbacks and the alwaysAnim flag.
 */
using System;
using Evtero;
using SYDENOR.Common.UI.Progress;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public class ProgressAnimatorFactory : IProgressAnimatorFactory
    {
        public IProgressAnimator Create(IFramePulse framePulse, double initialValue, Action<double> valueChangedAction, Action onStart = null, Action onEnd = null, bool alwaysAnim = false)
        {
            return new SmProgressAnimator(framePulse, initialValue, valueChangedAction, onStart, onEnd, alwaysAnim);
        }
    }
}
