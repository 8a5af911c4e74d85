/*
 * Loads and caches per-game asset maps from embedded static content, keyed by integer resource id.
 * RegisterEmbeddedGamesResources has to run first: for each id it looks for a storage named from
 * the id, reads its assets.json and parses it into the shared dictionary. Get, IsExist and
 * GetEmbeddedResourcesIdList only read that dictionary, so before registration Get returns null
 * and the id list is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem;
using Newtonsoft.Json;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using XLog;

namespace BRITEVEX.Shared.Common
{
    using Assets = BRITEVEX.RemoteResourcesExtensions.Assets.Model.Assets;

    public class EmbeddedGamesAssetsMap
    {
        private const string GameStorageNamePrefix = "game";
        private const string AssetsConfigFileName = "assets.json";

        public static readonly int[] EmbeddedGamesResourceIdList =
        {
            395, 447
        };

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(EmbeddedGamesAssetsMap));

        private readonly IContentProvider _staticContentProvider;
        /// <summary>
        /// Holds only ids whose assets.json parsed without an exception, so a later registration
        /// call retries an id whose parse failed.
        /// </summary>
        private readonly Dictionary<int, Assets> _staticGamesResourcesMap;
        
        public EmbeddedGamesAssetsMap(IContentProvider staticContentProvider)
        {
            _staticContentProvider = staticContentProvider;
            _staticGamesResourcesMap = new Dictionary<int, Assets>();
        }

        public async Task RegisterEmbeddedGamesResources(IEnumerable<int> gamesResourcesIdList)
        {
            foreach (var id in gamesResourcesIdList)
            {
                // Ids with no matching storage are skipped without logging, and ids already
                // registered are not read again. A duplicate within one list is skipped the second
                // time, because the first read is awaited before the next check.
                if (_staticContentProvider.Contains(ResourceStorageNameById(id)) && !IsExist(id))
                    await TryRegisterGameResourceInternal(id);
            }
        }

        public Assets Get(int gameResourceId)
        {
            if (!IsExist(gameResourceId))
                return null;
            
            return _staticGamesResourcesMap[gameResourceId];
        }

        public bool IsExist(int gameResourceId)
        {
            return _staticGamesResourcesMap.ContainsKey(gameResourceId);
        }

        public int[] GetEmbeddedResourcesIdList()
        {
            return _staticGamesResourcesMap.Keys.ToArray();
        }

        private async Task TryRegisterGameResourceInternal(int gameResourceId)
        {
            var contentNode = _staticContentProvider.Get(ResourceStorageNameById(gameResourceId));
            // Exceptions from opening or reading the stream are not caught here, so they end the
            // whole registration loop; only the parse below is guarded.
            using (var stream = contentNode.ContentManager.OpenStream(AssetsConfigFileName))
            {
                using (var reader = new StreamReader(stream))
                {
                    var assetsConfig = await reader.ReadToEndAsync();
                    try
                    {
                        var assetsMap = JsonConvert.DeserializeObject<Assets>(assetsConfig);
                        _staticGamesResourcesMap.Add(gameResourceId, assetsMap);
                    }
                    catch (Exception e)
                    {
                        Log.Error("Failed to parse assets map", e);
                    }
                }
            }
        }

        private static string ResourceStorageNameById(int gameId)
        {
            // For example, id 395 gives the storage name game395.
            return GameStorageNamePrefix + gameId;
        }
    }
}
