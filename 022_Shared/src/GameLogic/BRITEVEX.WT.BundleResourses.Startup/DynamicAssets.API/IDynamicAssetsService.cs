/*
 * Declares a service for dynamic assets that refreshes a cache for a set of asset ids, checks
 * whether they are cached, lists asset names, and loads a named asset as a reference type T,
 * directly or through the cache.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.DynamicAssets.API
{
    public interface IDynamicAssetsService
    {
        Task UpdateAssetsCache(string[] assetsIds);
        Task UpdateAssetsCacheIfNeeded(string[] assetsIds);
        Task<DynamicAssetsType> GetAssetType(string[] assetsId, string assetName);
        /// <summary>
        /// T is constrained to class, so value types such as int cannot be requested.
        /// </summary>
        Task<T> GetAsset<T>(string[] assetsIds, string assetName, CancellationToken token) where T : class;
        Task<T> GetAssetWithCache<T>(string[] assetsIds, string assetName, CancellationToken token) where T : class;
        bool CheckIfCached(string[] assetsIds);
        string[] GetAssetNames(string[] assetIds);
    }
}
