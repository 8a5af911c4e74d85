/*
 * Looks up asset info by asset name.
 */
namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public interface IParallaxLayoutAssetsProvider
    {
        IAssetInfo GetAsset(string assetName);
    }
}
