/*
 * Returns a sprite frame sheet for an asset name.
 */
using Evtero.Sprite;

namespace SYDENOR.Common.View.ParallaxLayout
{
    public interface IParallaxAssetProvider
    {
        SpriteFrameSheet GetSprite(string assetName);
    }
}
