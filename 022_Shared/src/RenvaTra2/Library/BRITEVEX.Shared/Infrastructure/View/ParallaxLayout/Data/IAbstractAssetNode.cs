/*
 * Asset info that carries a scene node.
 */
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public interface IAbstractAssetNode: IAssetInfo
    {
        AbstractNode Node { get; }
    }
}
