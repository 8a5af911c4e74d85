/*
 * Creates a fade node whose fade value defaults to 0.6.
 */
using Evtero.Ext.Scene;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public interface IFadeNodeFactory
    {
        FadeNode Create(float fade = 0.6f);
    }
}
