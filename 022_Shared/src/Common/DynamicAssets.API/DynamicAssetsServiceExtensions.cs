/*
 * Convenience wrappers over a dynamic assets service that fetch one or many named assets from an
 * asset set, either directly or through the service's cache. Single-asset calls wrap the set id in
 * a one-element array and go straight to GetAsset or GetAssetWithCache. Multi-asset calls end in
 * GetAssetsWithCache, which updates the cache if needed and loads every name concurrently. It
 * returns either all requested assets or an empty dictionary, unless missing assets are allowed.
 * The non-cached multi variants differ only by forcing a cache update first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.DynamicAssets.API
{
    public static class DynamicAssetsServiceExtensions
    {
        public static Task UpdateAssetsCache(this IDynamicAssetsService service, string assetsId)
            => service.UpdateAssetsCache(new[] { assetsId });

        #region GetMediaUrlAsset
        /// <summary>
        /// Issues exactly the same GetAsset&lt;string&gt; call as GetTextAsset.
        /// </summary>
        public static Task<string> GetMediaUrlAsset(this IDynamicAssetsService service, string assetsId, string assetName, CancellationToken token = default)
            => service.GetAsset<string>(new[] { assetsId }, assetName, token);

        public static Task<string> GetMediaUrlAssetWithCache(this IDynamicAssetsService service, string assetsId, string assetName, CancellationToken token = default)
             => service.GetAssetWithCache<string>(new[] { assetsId }, assetName, token);
        #endregion

        #region GetMediaUrlAssets
        public static Task<Dictionary<string, string>> GetMediaUrlAssetsWithCache(this IDynamicAssetsService service, string assetsId, string[] assetNames, CancellationToken token = default, bool skipMissingAssets = false)
            => GetAssetsWithCache<string>(service, new[] { assetsId }, assetNames, token, skipMissingAssets);

        #endregion

        #region GetMediaAsset
        public static Task<Stream> GetMediaAsset(this IDynamicAssetsService service, string assetsId, string assetName, CancellationToken token = default)
            => service.GetAsset<Stream>(new[] { assetsId }, assetName, token);

        /// <summary>
        /// Formats the numeric id with the invariant culture so the string key doesn't depend on
        /// the thread's culture, then uses the string overload.
        /// </summary>
        public static Task<Stream> GetMediaAsset(this IDynamicAssetsService service, long assetsId, string assetName, CancellationToken token = default)
            => service.GetMediaAsset(assetsId.ToString(System.Globalization.CultureInfo.InvariantCulture), assetName, token);

        public static Task<Stream> GetMediaAssetWithCache(this IDynamicAssetsService service, string assetsId, string assetName, CancellationToken token = default)
            => service.GetAssetWithCache<Stream>(new[] { assetsId }, assetName, token);
        #endregion

        #region GetMediaAssets
        /// <summary>
        /// Goes through GetAssets, which always updates the cache before reading; the WithCache
        /// variant below calls UpdateAssetsCacheIfNeeded instead.
        /// </summary>
        public static Task<Dictionary<string, Stream>> GetMediaAssets(this IDynamicAssetsService service, string assetsId, string[] assetNames, CancellationToken token = default, bool skipMissingAssets = false)
            => GetAssets<Stream>(service, assetsId, assetNames, token, skipMissingAssets);

        public static Task<Dictionary<string, Stream>> GetMediaAssetsWithCache(this IDynamicAssetsService service, string assetsId, string[] assetNames, CancellationToken token = default, bool skipMissingAssets = false)
            => GetAssetsWithCache<Stream>(service, new[] { assetsId }, assetNames, token, skipMissingAssets);
        #endregion

        #region GetTextAsset
        public static Task<string> GetTextAsset(this IDynamicAssetsService service, string assetsId, string assetName, CancellationToken token = default)
            => service.GetAsset<string>(new[] { assetsId }, assetName, token);

        public static Task<string> GetTextAssetWithCache(this IDynamicAssetsService service, string assetsId, string assetName, CancellationToken token = default)
            => service.GetAssetWithCache<string>(new[] { assetsId }, assetName, token);

        #endregion

        #region GetTextAssets
        public static Task<Dictionary<string, string>> GetTextAssets(this IDynamicAssetsService service, string assetsId, string[] assetNames, CancellationToken token = default, bool skipMissingAssets = false)
            => GetAssets<string>(service, assetsId, assetNames, token, skipMissingAssets);

        public static Task<Dictionary<string, string>> GetTextAssetsWithCache(this IDynamicAssetsService service, string assetsId, string[] assetNames, CancellationToken token = default, bool skipMissingAssets = false)
            => GetAssetsWithCache<string>(service, new[] { assetsId }, assetNames, token, skipMissingAssets);
        #endregion

        #region GetObjectAsset
        public static Task<T> GetObjectAsset<T>(this IDynamicAssetsService service, string assetsId, string assetName, CancellationToken token = default) where T: class
            => service.GetAsset<T>(new[] { assetsId }, assetName, token);

        public static Task<T> GetObjectAsset<T>(this IDynamicAssetsService service, long assetsId, string assetName, CancellationToken token = default) where T : class
            => service.GetObjectAsset<T>(assetsId.ToString(System.Globalization.CultureInfo.InvariantCulture), assetName, token);

        public static Task<T> GetObjectAssetWithCache<T>(this IDynamicAssetsService service, string assetsId, string assetName, CancellationToken token = default) where T : class
            => service.GetAssetWithCache<T>(new[] { assetsId }, assetName, token);
        #endregion

        /// <summary>
        /// Picks every cached name made of the prefix (case-insensitive) followed by an integer,
        /// and orders them numerically. With prefix "tip", the names "tip1", "Tip10", "tip2" and
        /// "tipX" give "tip1", "tip2", "Tip10", and "tipX" is dropped.
        /// </summary>
        public static async Task<Dictionary<string, string>> GetTextAssetsWithCacheByTemplateName(this IDynamicAssetsService service, string assetId, string assetNamePrefix, CancellationToken token = default, bool skipMissingAssets = false)
        {
            // The names are read from the cache, so it is updated before they are listed.
            await service.UpdateAssetsCacheIfNeeded(new[] { assetId });

            var assetNames = service
                .GetAssetNames(new[] { assetId })
                .Where(assetName =>
                {
                    return assetName.StartsWith(assetNamePrefix, StringComparison.OrdinalIgnoreCase) &&
                           int.TryParse(assetName.Remove(0, assetNamePrefix.Length), out int _);
                })
                .OrderBy(assetName =>
                {
                    // The -1 fallback is never reached, since the filter above already kept only
                    // names whose suffix parses.
                    return int.TryParse(assetName.Remove(0, assetNamePrefix.Length), out int number) ? number : -1;
                })
                .ToArray();

            // Missing-asset handling follows GetAssetsWithCache, so one absent name empties the
            // result unless skipMissingAssets is true.
            return await GetTextAssetsWithCache(service, assetId, assetNames, token, skipMissingAssets);
        }

        #region HelperClasses
        /// <summary>
        /// Forces a cache update for the set before reading, then defers to the cached path.
        /// </summary>
        static async Task<Dictionary<string, T>> GetAssets<T>(IDynamicAssetsService service, string assetsId, string[] assetNames, CancellationToken token, bool skipMissingAssets) where T : class
        {
            await service.UpdateAssetsCache(new[] { assetsId });

            return await GetAssetsWithCache<T>(service, new[] { assetsId }, assetNames, token, skipMissingAssets);
        }

        /// <summary>
        /// All-or-nothing by default: for names ["a", "b", "c"] where only "a" and "b" load, the
        /// result is empty, or holds those two when skipMissingAssets is true. Duplicate names also
        /// count against the total, since ["a", "a"] fills only one key. An empty name list returns
        /// an empty dictionary.
        /// </summary>
        public static async Task<Dictionary<string, T>> GetAssetsWithCache<T>(this IDynamicAssetsService service, string[] assetsIds, string[] assetNames, CancellationToken token, bool skipMissingAssets = false) where T : class
        {
            var assets = new Dictionary<string, T>();
            await service.UpdateAssetsCacheIfNeeded(assetsIds);

            // If the sets are still not cached after the update, or cancellation was requested,
            // nothing is loaded and the empty dictionary is returned.
            if (!service.CheckIfCached(assetsIds) || token.IsCancellationRequested)
                return assets;

            // Starts all loads at once, and each task writes into the shared dictionary, hence the
            // lock in LoadAsset.
            await Task.WhenAll(assetNames.Select(assetName => LoadAsset<T>(service, assetsIds, token, assetName, assets)).ToArray());

            // Cancellation during loading discards even a complete result.
            if((!skipMissingAssets && assetNames.Length != assets.Count) || token.IsCancellationRequested)
                assets.Clear();

            return assets;
        }

        /// <summary>
        /// A null result is skipped rather than stored, which is how a missing asset shows up as a
        /// shortfall in the count. The lock is needed because Dictionary does not support
        /// concurrent writers.
        /// </summary>
        static async Task LoadAsset<T>(IDynamicAssetsService service, string[] assetsIds, CancellationToken token, string assetName, Dictionary<string, T> assets) where T : class
        {
            var result = await service.GetAssetWithCache<T>(assetsIds, assetName, token);
            if (result != null)
                lock (assets)
                    assets[assetName] = result; 
        }
        #endregion
    }
}
