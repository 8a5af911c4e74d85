/*
 * Asset info that carries an image URL.
 */
namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public interface IImageUrlAssetInfo:IAssetInfo
    {
        string ImageUrl { get; }
    }
}
