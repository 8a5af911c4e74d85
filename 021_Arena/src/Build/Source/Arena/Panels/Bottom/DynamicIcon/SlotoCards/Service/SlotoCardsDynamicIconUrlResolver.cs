/*
 * Resolves the locked and enabled icon URLs for an album through the dynamic assets service and
 * caches each successful result in memory by key. Albums at or above a configured minimum that
 * come with an iteration use a per-album asset bundle and an iteration-specific enabled icon. All
 * other albums use one shared bundle with album-numbered icons. Resolve returns whatever is cached
 * so far, and failures are not cached, so a missing asset is requested again on the next call.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.DynamicAssets;
using DynamicConfig;
using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Model;
using BRITEVEX.DynamicAssets.API;

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service
{
    public class SlotoCardsDynamicIconUrlResolver : ISlotoCardsDynamicIconUrlResolver
    {
        private const string DynamicIconAssetId = "bottom_panel_dynamic_icon";
        private const string SlotoCardsLockedIconTemplate = "slotocards_icon_locked";
        private const string SlotoCardsEnabledIconTemplate = "slotocards_icon_enabled";
        private const string TemplateExtender = "_{0}";

        private readonly IDynamicAssetsService _assetsService;
        /// <summary>
        /// Keys are either the album id alone or the album id plus "_" and the iteration, for
        /// example "12" or "12_3"; only complete URL pairs are stored.
        /// </summary>
        private readonly Dictionary<string, SlotoCardsDynamicIconInfo> _albumsCache = new Dictionary<string, SlotoCardsDynamicIconInfo>();

        public SlotoCardsDynamicIconUrlResolver(IDynamicAssetsService assetsService, IDynamicConfig dynamicConfig)
        {
            _assetsService = assetsService;

            // Read once at construction into a get-only property.
            MinimumSupportedAlbumWithIterations = dynamicConfig.Get<int>("collectibles:minimum_supported_album_with_iterations");
        }

        private int MinimumSupportedAlbumWithIterations { get; }

        /// <summary>
        /// Example: with a minimum of 10, album 12 at iteration 3 takes the iteration path, while
        /// album 12 at iteration -1, or album 8 at any iteration, takes the plain album path.
        /// </summary>
        public Task<SlotoCardsDynamicIconInfo> ResolveForId(int albumId, int iteration, bool isLimited)
        {
            if (albumId >= MinimumSupportedAlbumWithIterations && iteration != -1)
            {
                return ResolveForAlbumAndIteration(albumId, iteration, isLimited);    
            }
            
            return ResolveForAlbum(albumId);
        }
        
        /// <summary>
        /// Wraps a snapshot of all cached entries in a completed Task; nothing is fetched here, so
        /// albums that were never resolved, or whose lookup failed, are absent.
        /// </summary>
        public Task<SlotoCardsPendingIconsInfo> Resolve()
        {
            var pending = new SlotoCardsPendingIconsInfo();
            pending.Icons.AddRange(_albumsCache.Values);
            return Task.FromResult(pending);
        }

        /// <summary>
        /// Example: album 7 requests "slotocards_icon_locked_7" and "slotocards_icon_enabled_7"
        /// from the shared bundle and is cached under "7". Returns null when either URL is missing.
        /// </summary>
        private async Task<SlotoCardsDynamicIconInfo> ResolveForAlbum(int albumId)
        {
            var iconKey = albumId.ToString();
            if (_albumsCache.ContainsKey(iconKey))
            {
                return _albumsCache[iconKey];
            }

            var template = string.Format(TemplateExtender, albumId);
            var lockedIcon = SlotoCardsLockedIconTemplate + template;
            var enabledIcon = SlotoCardsEnabledIconTemplate + template;

            // Both names go in one request; with CancellationToken.None the caller cannot cancel
            // it.
            var assets = await _assetsService.GetMediaUrlAssetsWithCache(DynamicIconAssetId, new[] { lockedIcon, enabledIcon }, CancellationToken.None, false);
            if (assets.ContainsKey(lockedIcon) && assets.ContainsKey(enabledIcon))
            {
                _albumsCache.Add(iconKey, new SlotoCardsDynamicIconInfo
                {
                    LockedIconUrl = assets[lockedIcon],
                    EnabledIconUrl = assets[enabledIcon]
                });

                return _albumsCache[iconKey];
            }

            return null;
        }

        /// <summary>
        /// Non-limited albums collapse every iteration to 0, so they share one cache entry and one
        /// enabled icon. Example: limited album 12 at iteration 3 gives key "12_3", bundle
        /// "bottom_panel_dynamic_icon_12" and enabled icon "slotocards_icon_enabled_3"; the same
        /// album when not limited gives key "12_0".
        /// </summary>
        private async Task<SlotoCardsDynamicIconInfo> ResolveForAlbumAndIteration(int albumId, int iteration, bool isLimited)
        {
            iteration = isLimited ? iteration : 0;
            
            var iconKey = albumId + string.Format(TemplateExtender, iteration);

            if (_albumsCache.ContainsKey(iconKey))
            {
                return _albumsCache[iconKey];
            }

            // The locked icon name carries no suffix; the album is encoded in the bundle id
            // instead.
            var lockedIcon = SlotoCardsLockedIconTemplate;
            var enabledIcon = SlotoCardsEnabledIconTemplate + string.Format(TemplateExtender, iteration);

            var assetPostfix = DynamicIconAssetId + string.Format(TemplateExtender, albumId);

            var assets = await _assetsService.GetMediaUrlAssetsWithCache(assetPostfix, new[] { lockedIcon, enabledIcon }, CancellationToken.None, false);
            if (assets.ContainsKey(lockedIcon) && assets.ContainsKey(enabledIcon))
            {
                _albumsCache.Add(iconKey, new SlotoCardsDynamicIconInfo
                {
                    LockedIconUrl = assets[lockedIcon],
                    EnabledIconUrl = assets[enabledIcon]
                });

                return _albumsCache[iconKey];
            }
            
            return null;
        } 
    }
} 
