/*
 * Base asset info, identified only by its name.
 */
namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public interface IAssetInfo
    {
        string Name { get; }
    }
}
