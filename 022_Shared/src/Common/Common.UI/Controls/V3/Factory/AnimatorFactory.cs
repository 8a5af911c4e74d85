/*
 * Creates an Animator driven by the given frame pulse, a new instance on each call.
 */
using Evtero;
using Evtero.Ext.Utils;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public class AnimatorFactory : IAnimatorFactory
    {
        public IAnimator Create(IFramePulse framePulse)
        {
            return new Animator(framePulse);
        }
    }
}
