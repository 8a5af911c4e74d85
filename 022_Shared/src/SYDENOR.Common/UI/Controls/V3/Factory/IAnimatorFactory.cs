/*
 * Creates an animator bound to a given frame pulse.
 */
using Evtero;
using Evtero.Ext.Utils;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public interface IAnimatorFactory
    {
        IAnimator Create(IFramePulse framePulse);
    }
}
