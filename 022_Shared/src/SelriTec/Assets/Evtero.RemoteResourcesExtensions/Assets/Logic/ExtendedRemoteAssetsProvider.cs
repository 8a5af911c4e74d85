/*
 * Extends the remote asset provider with per-game package sets. For a numeric resource id it gets
 * a JSON assets map, either from the settings cache or over HTTP, and turns each listed package
 * into a RemoteAssetsPackage whose bundle id starts with "game" plus the id. It then registers
 * those packages in the base class's _packages and _versions dictionaries. Four concurrent
 * dictionaries record, per game, which bundle ids it owns, the packages it added, its map version,
 * and whether it is initialized. PrepareGameAssetsMap tries InitializedCachedGameAssetsMap first,
 * downloads only when that fails, and stores a processed map under "game{id}.json";
 * UpdateGameAssetsMap and DeleteGame undo that state.
 */
using System;
using RemoteResources;
using System.Threading.Tasks;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using BRITEVEX.Analytics.RenvatraEvents;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using Core.Http;
using ContentSystem;
using Core.Settings;
using Core.Analytics;
using Newtonsoft.Json;
using Core;
using Core.Http.HttpRequestUtilities;
using Core.Http.HttpResponseUtilities;
using System.Collections.Concurrent;
using System.Collections.Generic;
using BRITEVEX.Analytics;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class ExtendedRemoteAssetsProvider : RemoteAssetsProvider
    {
        private readonly IAssetsLocaleReader _assetsLocaleReader;
        /// <summary>
        /// Maps a prefixed bundle id such as "game7/lobby" to the resource id 7 that registered it;
        /// IsExtendedPackage, GetResourceIdByPackage and ResolveUri all depend on membership here.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _gamePackages = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// Per resource id, the packages that ProcessGameAssetsMap actually added to _packages. A
        /// package whose bundle id was already taken is not listed, so teardown of a game only
        /// touches what that game added.
        /// </summary>
        private readonly ConcurrentDictionary<int, List<RemoteAssetsPackage>> _gamePackageList = new ConcurrentDictionary<int, List<RemoteAssetsPackage>>();
        /// <summary>
        /// Only the presence of a key is checked, never its bool value;
        /// InitializedCachedGameAssetsMap uses it to skip all work on repeat calls for the same
        /// game.
        /// </summary>
        private readonly ConcurrentDictionary<int, bool> _gameAssetsInitialized = new ConcurrentDictionary<int, bool>();
        /// <summary>
        /// Version of each game's assets map, parsed from the map's Version string; GetGameVersion
        /// falls back to 0.0.0 for a missing game.
        /// </summary>
        private readonly ConcurrentDictionary<int, Version> _gameVersions = new ConcurrentDictionary<int, Version>();

        public ExtendedRemoteAssetsProvider(
            IAssetsUrlResolver uriResolver, IHttpService httpService, IContentProvider contentProvider, IDownloadAssetsSettings downloadAssetsSettings, 
            IKeyValueStorage settingsStorage, Analytics.RenvatraAnalytics analytics, IRemoteResourcesSettings resourcesSettings,
            IAssetsLocaleReader assetsLocaleReader, Evtero.Storage.IFileStorage fileStorage)
            : base(uriResolver, httpService, contentProvider, downloadAssetsSettings,
                settingsStorage, analytics, resourcesSettings, fileStorage)
        {
            _assetsLocaleReader = assetsLocaleReader;
        }

        public override string ResolveUri(RemoteAssetsPackage package)
        {
            // Packages registered by a game map get a path under the game assets root. BundleId
            // "game7/lobby", Version "3", Locale "en" and file name "lobby.zip" give
            // "game7/lobby/3/en/lobby.zip"; with no locale that segment is dropped. All other
            // packages use the base resolver.
            if (IsExtendedPackage(package.BundleId))
            {
                var packageFileName = GetPackageFileName(package);
                var assetPath = string.IsNullOrEmpty(package.Locale) ? 
                    string.Format("{0}/{1}/{2}", package.BundleId, package.Version, packageFileName)
                    : string.Format("{0}/{1}/{2}/{3}", package.BundleId, package.Version, package.Locale, packageFileName);
                return _uriResolver.ResolveGameAssets(assetPath);
            }
            else
            {
                return base.ResolveUri(package);
            }
        }

        public async Task UpdateGameAssetsMap(int resourceId, string resourceVersion)
        {
            Log.Info($"Start update remote Game assets map. Resource version = {resourceVersion}," +
                $" resource id = {resourceId}");

            // Clearing the initialized flag and the stored map makes
            // InitializedCachedGameAssetsMap return false, which forces PrepareGameAssetsMap to
            // download a fresh map. Removing the old bundles from _packages also lets the new
            // map's TryAdd calls succeed for the same bundle ids.
            DeinitializeAssets(resourceId);
            RemoveGameAssetMap(resourceId);

            await PrepareGameAssetsMap(resourceId, resourceVersion);
        }

        /// <summary>
        /// Returns without downloading when the game is already initialized or a cached map
        /// processes cleanly. A failed download or parse (null) leaves state untouched. A map that
        /// fails processing is not cached, and any bundles already listed for the game are removed
        /// from _packages.
        /// </summary>
        public async Task PrepareGameAssetsMap(int resourceId, string resourceVersion)
        {
            if (InitializedCachedGameAssetsMap(resourceId))
            {
                return;
            }

            var assets = await DownloadGameAssetsMap(resourceId, resourceVersion);
            if (assets != null)
            {   
                if(ProcessGameAssetsMap(assets, resourceId, resourceVersion))
                {
                    // Only a map that passed processing is written to settings storage, so a later
                    // start can rebuild state through InitializedCachedGameAssetsMap without a
                    // network request.
                    CacheGameAssetsMap(assets, resourceId);
                }
                else
                {
                    DeinitializeAssets(resourceId);
                }
            }
        }

        public bool IsExtendedPackage(string packageId)
        {
            return _gamePackages.ContainsKey(packageId);
        }

        public int GetResourceIdByPackage(string packageId)
        {
            // Returns 0 for a bundle id that no game registered.
            return IsExtendedPackage(packageId) ? _gamePackages[packageId] : 0;
        }

        public List<RemoteAssetsPackage> GetResourcePackages(int resourceId)
        {
            List<RemoteAssetsPackage> packages;

            // A missing resource yields a new empty list after logging, so DeinitializeAssets and
            // DeleteGame can loop over the result without a null check.
            if (!_gamePackageList.TryGetValue(resourceId, out packages))
            {
                Log.Error($"The given key {resourceId} was not present in the dictionary _gamePackageList");
                return new List<RemoteAssetsPackage>();
            }

            return packages;
        }

        public Version GetGameVersion(int resourceId)
        {
            Version version;

            if (!_gameVersions.TryGetValue(resourceId, out version))
            {
                Log.Error($"The given key {resourceId} was not present in the dictionary _gameVersions");
                // Used for a resource id that has no processed map.
                return new Version("0.0.0");
            }

            return version;
        }

        private static string GetGameAssetName(int id)
        {
            // For id 7 this gives "game7", the prefix that CreateAssetsPackage puts on bundle ids
            // and paths.
            return "game" + id;
        }

        private string GetGameAssetsMapUrl(int resourceId, string resourceVersion, string locale)
        {
            // A blank locale selects the ResolveResourceV3 overload without a locale argument.
            if (string.IsNullOrEmpty(locale))
            {
                return _uriResolver.ResolveResourceV3(resourceId, resourceVersion);
            }
            else
            {
                return _uriResolver.ResolveResourceV3(resourceId, resourceVersion, locale);
            }
        }

        private async Task<Model.Assets> DownloadGameAssetsMap(int resourceId, string resourceVersion)
        {
            Log.Info("Downloading game assets map...");

            // The locale read at download time decides which map URL is fetched.
            var gameAssetsMapUrl = GetGameAssetsMapUrl(resourceId, resourceVersion, _assetsLocaleReader.AssetsLocale);

            // ConfigureAwait(false) means the rest of this method may continue on a thread other
            // than the caller's context.
            HttpResponse<string> response = await _httpService.GetStringResponse(new HttpRequest(HttpMethod.Get, gameAssetsMapUrl, null, RequestPlacement.Query,
                         null, "application/x-www-form-urlencoded", retry: true)).ConfigureAwait(false);

            string json;
            
            try
            {
                // Any exception from GetResult is logged, reported as an analytics error event and
                // turned into null, which PrepareGameAssetsMap treats as nothing to process.
                json = response.GetResult();
            }
            catch (Exception e)
            {
                string message = "Failed to retrieve game assets map " + resourceId;
                
                Log.Error(message, e);
                _analytics.LogEvent(_analytics.CreateEventBuilder(AppSizeReduceEvents.GameAssetsMapErrorEvent(AssetsFileName,
                    resourceVersion, gameAssetsMapUrl, e))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build());
                
                return null;
            }

            Log.Info("Downloaded game assets map: " + json);
            _analytics.LogEvent(_analytics.CreateEventBuilder(ES.GameAssetsMapDownloadedEvent(AssetsFileName,
                    resourceVersion, gameAssetsMapUrl))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build());

            try
            {
                // Malformed JSON is reported as an invalid map and also yields null, just like a
                // failed request.
                return JsonConvert.DeserializeObject<Model.Assets>(json);
            }
            catch (Exception e)
            {
                string message = "Failed to parse game assets map " + resourceId;
                
                Log.Error(message, e);
                _analytics.LogEvent(_analytics.CreateEventBuilder(ES.GameAssetsMapInvalidEvent(AssetsFileName,
                    resourceVersion, gameAssetsMapUrl, message))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build());

                return null;
            }
        }

        private bool ProcessGameAssetsMap(Model.Assets assets, int resourceId, string resourceVersion)
        {
            try
            {
                if (assets.Packages == null)
                {
                    return false;
                }

                // Validation runs in a first pass over all packages and registration in a second.
                // A blank id or a zero size therefore rejects the whole map before any package
                // reaches _packages.
                var packagesToRemove = new List<RemoteAssetsPackage>();
                var packagesToAdd = new List<RemoteAssetsPackage>();
                foreach (var package in assets.Packages)
                {
                    if (string.IsNullOrWhiteSpace(package.Id))
                    {
                        Log.Error("Game Package Id is null or white space!");
                        return false;
                    }
                    
                    // A package whose raw, unprefixed id the content provider already holds is
                    // left out of the game's set entirely.
                    if (_contentProvider.Contains(package.Id))
                    {
                        Log.Info($"Game Package[{package.Id}] exists locally, skipping");
                        continue;
                    }

                    ValidateVersions(package);

                    RemoteAssetsPackage remoteAssetsPackage = CreateAssetsPackage(package, resourceId);
                    // A size of 0 fails the whole map, not just this package.
                    if (remoteAssetsPackage.Size == 0)
                    {
                        return false;
                    }

                    packagesToAdd.Add(remoteAssetsPackage);
                }

                foreach (var packageToAdd in packagesToAdd)
                {
                    // TryAdd fails when the prefixed bundle id is already registered. Such a
                    // package gets no version, no owner entry and no place in packagesToRemove,
                    // which collects only the added packages and becomes the game's package list.
                    if (_packages.TryAdd(packageToAdd.BundleId, packageToAdd))
                    {
                        _versions[packageToAdd.BundleId] = packageToAdd.Version;
                        packagesToRemove.Add(packageToAdd);
                        _gamePackages[packageToAdd.BundleId] = resourceId;
                    }
                }

                // These writes happen only after every package is handled. new Version throws for
                // a string it cannot parse, and since only RemoteResourceException is caught
                // below, that error reaches the caller.
                _gameVersions[resourceId] = new Version(assets.Version);
                _gamePackageList[resourceId] = packagesToRemove;
                _gameAssetsInitialized[resourceId] = true;

                return true;
            }
            catch (RemoteResourceException e)
            {
                Log.Error("Failed to process game assets map", e);
                _analytics.LogEvent(_analytics.CreateEventBuilder(AppSizeReduceEvents.GameAssetsMapInvalidEvent(AssetsFileName,
                    resourceVersion, GetGameAssetsMapUrl(resourceId, resourceVersion, _assetsLocaleReader.AssetsLocale), e))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build());
                return false;
            }
        }

        private static RemoteAssetsPackage CreateAssetsPackage(Package package, int resourceId)
        {
            // Both names get the game prefix: resource 7 with Path "ui/lobby.zip" and Id "lobby"
            // gives the constructor argument "game7/ui/lobby.zip" and BundleId "game7/lobby". Tags
            // start empty, and the other fields are copied from the map entry.
            return new RemoteAssetsPackage(GetGameAssetName(resourceId) + "/" + package.Path)
            {
                BundleId = GetGameAssetName(resourceId) + "/" + package.Id,
                Version = package.Version,
                Crc32 = package.Crc32,
                Size = package.Size,
                Importance = package.Importance,
                Flags = package.Flags,
                Tags = new List<string>(),
                Locale = package.Locale
            };
        }

        /// <summary>
        /// Removes only the _packages entry, while _versions, _gamePackages and the game's package
        /// list keep theirs. Returns false with a warning when the id was not registered.
        /// </summary>
        public bool DeleteBundle(string bundleId)
        {
            RemoteAssetsPackage remoteAssetsPackage;
            bool removeResult = _packages.TryRemove(bundleId, out remoteAssetsPackage);
            if (!removeResult)
            {
                Log.Warn("Unsuccessfull try remove bundleId from packages with bundleId: " + bundleId);
            }

            return removeResult;
        }

        public void DeleteGame(int resourceId)
        {
            // DeinitializeAssets leaves _gamePackageList intact, so the loop below can still read
            // the same list to drop each bundle's owner entry. The stored map is deleted last.
            DeinitializeAssets(resourceId);

            foreach (var remoteAssetsPackage in GetResourcePackages(resourceId))
            {
                int savedResourceId;
                _gamePackages.TryRemove(remoteAssetsPackage.BundleId, out savedResourceId);
            }

            RemoveGameAssetMap(resourceId);
        }

        /// <summary>
        /// Returns true at once for a game already processed in this session; otherwise it rebuilds
        /// state from the "game{id}.json" entry in settings storage. A missing entry or a null
        /// value returns false without touching storage. A map that fails processing or throws is
        /// removed from storage, and the method returns false.
        /// </summary>
        public bool InitializedCachedGameAssetsMap(int resourceId)
        {
            if (_gameAssetsInitialized.ContainsKey(resourceId))
            {
                return true;
            }

            var key = "game" + resourceId + ".json";
            if (!_settingsStorage.IsSet<Model.Assets>(key))
            {
                Log.Trace("Game Assets map cache not found");
                return false;
            }

            try
            {
                Log.Info($"Trying to cache game assets map from {key}. Resource id = {resourceId}");

                var assets = _settingsStorage.Get<Model.Assets>(key);
                if (assets == null)
                {
                    Log.Trace("Can't retrieve game assets map from storage");
                    return false;
                }

                // The map's own Version is passed as the resource version; there it is used only
                // for the analytics event when processing fails.
                if (ProcessGameAssetsMap(assets, resourceId, assets.Version))
                {
                    Log.Info("Cached game assets map is valid and ready to use");
                    return true;
                }

                // Throwing here routes a rejected cached map into the catch below, which leads to
                // its removal.
                throw new Exception("Can't parse game assets map");
            }
            catch (AppException e)
            {
                Log.Warn(e.Message);
            }
            catch (Exception e)
            {   
                Log.Error("Invalid cached game assets map, removing...", e);
            }

            RemoveGameAssetMap(resourceId);
            return false;
        }

        /// <summary>
        /// Storage failures are logged and swallowed; the in-memory state built by
        /// ProcessGameAssetsMap stays in place.
        /// </summary>
        private void CacheGameAssetsMap(Model.Assets assets, int resourceId)
        {
            var key = "game" + resourceId + ".json";

            try
            {
                _settingsStorage.Put(key, assets);

                Log.Info($"Cached game assets map, game id[{resourceId}]");
            }
            catch (Exception e)
            {
                Log.Error("Failed to cache game assets map", e);
            }
        }

        /// <summary>
        /// Removes the game's bundles from _packages and clears its initialized flag. It keeps
        /// _gamePackages, _gamePackageList and _gameVersions, which DeleteGame reads afterwards.
        /// </summary>
        private void DeinitializeAssets(int resourceId)
        {
            // remove packages
            foreach (var assetsPackage in GetResourcePackages(resourceId))
            {
                DeleteBundle(assetsPackage.BundleId);
            }

            // remove resource id from _gameAssetsInitialized
            bool removedResource;
            _gameAssetsInitialized.TryRemove(resourceId, out removedResource);
        }

        private void RemoveGameAssetMap(int resourceId)
        {
            var key = "game" + resourceId + ".json";

            // Checking IsSet first means Remove is called only for an existing entry.
            if (_settingsStorage.IsSet<Model.Assets>(key))
            {
                _settingsStorage.Remove(key);
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("ExtendedRemoteAssetsProvider");
    }
}
