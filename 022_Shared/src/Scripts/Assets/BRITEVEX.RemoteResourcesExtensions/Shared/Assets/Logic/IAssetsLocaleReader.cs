/*
 * Exposes a single read-only locale string for assets.
 */
namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public interface IAssetsLocaleReader
    {
        string AssetsLocale { get; }
    }
}
