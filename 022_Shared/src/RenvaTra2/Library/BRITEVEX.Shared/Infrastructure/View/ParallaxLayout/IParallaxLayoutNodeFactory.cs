/*
 * Creates a scene node for one parallax layout layer item.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.View.ParallaxLayout.Data;

namespace SYDENOR.Common.View.ParallaxLayout
{
    public interface IParallaxLayoutNodeFactory
    {
        AbstractNode CreateNode(ParallaxLayoutLayerItem layerItem);
    }
}
