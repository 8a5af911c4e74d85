/*
 * Builds the catalogue of downloadable asset packages from a versioned JSON assets map and answers
 * lookups about it. Initialize first prepares the segmentation binder, then tries the map cached
 * in key-value storage. Only when that map is absent or rejected does it download the map over
 * HTTP, process it and cache it. Processing splits entries into packages the content provider
 * already holds and remote packages, which are validated and recorded with their versions. The
 * lookup methods read the dictionaries that processing fills, so they return nothing useful until
 * Initialize has finished. Download and processing failures are logged, reported to analytics and
 * rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core;
using Core.Http;
using Core.Settings;
using ContentSystem;
using Evtero.Storage;
using Newtonsoft.Json;
using RemoteResources;
using SYDENOR.Common;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using SM.Segmentation.API;
using XLog;
using Evtero.Core.Patterns.Initialization;
using Evtero.Tools;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class RemoteAssetsProvider : IRemoteResourceProvider<string, RemoteAssetsPackage>
    {
        /// <summary>
        /// Used to resolve the map URL, and also as the storage key under which the processed map
        /// is cached.
        /// </summary>
        protected const string AssetsFileName = "assets.json";
        /// <summary>
        /// Storage key for the cache id that was current when the map was cached; a cached map is
        /// used only while this id still equals IRemoteResourcesSettings.AssetsCacheId.
        /// </summary>
        protected const string CacheIdSetting = "cache_id";

        protected readonly IAssetsUrlResolver _uriResolver;
        protected readonly IHttpService _httpService;
        protected readonly IContentProvider _contentProvider;
        protected readonly IDownloadAssetsSettings _downloadAssetsSettings;
        protected readonly IKeyValueStorage _settingsStorage;
        protected readonly RenvatraAnalytics _analytics;
        private readonly IRemoteResourcesSettings _resourcesSettings;
        private readonly SegmentationBinder _segmentationBinder;
        /// <summary>
        /// Resolved once in the constructor from AssetsFileName; DownloadAssetsMap appends a query
        /// parameter to it.
        /// </summary>
        public readonly string AssetsMapUrl;

        /// <summary>
        /// Remote packages that passed validation, keyed by package id; when the map lists an id
        /// twice, the first entry is kept.
        /// </summary>
        protected readonly ConcurrentDictionary<string, RemoteAssetsPackage> _packages;
        /// <summary>
        /// Packages the content provider already contains, keyed by id; they skip validation and
        /// ProcessAssetsMap does not clear them.
        /// </summary>
        protected readonly ConcurrentDictionary<string, RemoteAssetsPackage> _existingPackages;
        /// <summary>
        /// Version string of each package in _packages, written only when that package was actually
        /// added.
        /// </summary>
        protected readonly Dictionary<string, string> _versions;

        public RemoteAssetsProvider(
            IAssetsUrlResolver uriResolver,
            IHttpService httpService,
            IContentProvider contentProvider,
            IDownloadAssetsSettings downloadAssetsSettings,
            IKeyValueStorage settingsStorage,
            RenvatraAnalytics analytics,
            IRemoteResourcesSettings resourcesSettings,
            IFileStorage fileStorage)
        {
            _uriResolver = uriResolver;
            _httpService = httpService;
            _contentProvider = contentProvider;
            _downloadAssetsSettings = downloadAssetsSettings;
            _settingsStorage = settingsStorage;
            _analytics = analytics;
            _resourcesSettings = resourcesSettings;
            // The binder is initialized at the start of Initialize, before any package is built,
            // because CreateAssetsPackage asks it for each package's segmentation profile.
            _segmentationBinder = new SegmentationBinder(fileStorage);
            AssetsMapUrl = _uriResolver.ResolveAssetsMap(AssetsFileName);
            _packages = new ConcurrentDictionary<string, RemoteAssetsPackage>();
            _existingPackages = new ConcurrentDictionary<string, RemoteAssetsPackage>();
            _versions = new Dictionary<string, string>();
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RemoteAssetsProvider));
        
        public bool IsInitialized { get; private set; }
        
        /// <summary>
        /// Returns a one-element list holding the result of Clone rather than the stored instance,
        /// or an empty list for an unknown id.
        /// </summary>
        public List<RemoteAssetsPackage> GetRemoteResources(string bundleId)
        {
            if (!HasPackage(bundleId))
            {
                return new List<RemoteAssetsPackage>();
            }

            return new List<RemoteAssetsPackage>(1) {_packages[bundleId].Clone()};
        }

        public bool HasPackage(string packageId) => _packages.ContainsKey(packageId);

        /// <summary>
        /// Unlike GetRemoteResources, this returns the stored instance and throws
        /// KeyNotFoundException for an unknown id, so check HasPackage first.
        /// </summary>
        public RemoteAssetsPackage GetPackage(string packageId) => _packages[packageId];

        public bool HasVersion(string packageId) => _versions.ContainsKey(packageId);

        public string GetVersion(string packageId) => _versions[packageId];

        /// <summary>
        /// Copies the version recorded from the assets map onto the package and recomputes its URL
        /// from that version. The id must have a version (see HasVersion), otherwise the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        public void UpdateVersion(RemoteAssetsPackage package)
        {
            var packageId = package.BundleId;
            var version = _versions[packageId];
            package.Version = version;
            package.SetUrl(ResolveUri(package));
        }
        
        /// <summary>
        /// Builds the relative path bundle/version[/locale]/file and lets the resolver make it
        /// absolute. For example, BundleId "ui", Version "3", Locale "en" and FileName
        /// "packs/ui.bin" give "ui/3/en/ui.bin"; with no locale the result is "ui/3/ui.bin".
        /// </summary>
        public virtual string ResolveUri(RemoteAssetsPackage package)
        {
            var path = string.IsNullOrEmpty(package.Locale) ? $"{package.BundleId}/{package.Version}/{GetPackageFileName(package)}" : $"{package.BundleId}/{package.Version}/{package.Locale}/{GetPackageFileName(package)}";
            return _uriResolver.ResolveAssets(path);
        }
        
        /// <summary>
        /// ToArray takes a snapshot of the concurrent dictionary before each value is cloned.
        /// </summary>
        public List<RemoteAssetsPackage> GetRemotePackages() => _packages.ToArray().Select(p => p.Value.Clone()).ToList();

        public List<RemoteAssetsPackage> GetExistingPackages() => _existingPackages.ToArray().Select(p => p.Value.Clone()).ToList();

        public ICollection<string> GetPackagesId() => _packages.Keys;

        public ICollection<string> GetExistingPackagesId() => _existingPackages.Keys;

        /// <summary>
        /// Sets IsInitialized only on success; if downloading or processing throws, the exception
        /// propagates and the flag stays false.
        /// </summary>
        public async Task Initialize()
        {
            await _segmentationBinder.Initialize().ConfigureAwait(false);

            // A valid cached map has already been processed inside InitializeCachedAssetsMap, so
            // no download happens.
            if (InitializeCachedAssetsMap())
            {
                IsInitialized = true;
                return;
            }

            var assets = await DownloadAssetsMap().ConfigureAwait(false);
            // Processing runs before caching, so a map that fails validation is never written to
            // storage.
            ProcessAssetsMap(assets);
            // CacheAssetsMap swallows its own errors, so a storage failure does not fail
            // initialization.
            CacheAssetsMap(assets);

            IsInitialized = true;
        }

        private async Task<Assets.Model.Assets> DownloadAssetsMap()
        {
            Log.Info("Downloading assets map...");
            // A random rnd parameter gives each request a distinct URL, so an HTTP cache keyed on
            // the URL cannot return an earlier copy. The & separator expects AssetsMapUrl to
            // already carry a query string.
            var uri = $"{AssetsMapUrl}&rnd={new Random().Next(int.MaxValue)}";
            Log.Info($"Assets map uri: {uri}");
            // The expected map version, used here only in analytics events.
            var version = _downloadAssetsSettings.RemoteAssetsVersion.ToString();
            var response = await _httpService.GetStringResponse(new HttpRequest(HttpMethod.Get, uri, contentType: "application/x-www-form-urlencoded", retry: true)).ConfigureAwait(false);
            string json;
            try
            {
                // Any exception from GetResult is logged, sent to analytics and rethrown as a
                // NetworkException carrying the URI and the status code.
                json = response.GetResult();
            }
            catch (Exception ex)
            {
                Log.Error("Failed to retrieve assets map", ex);
                _analytics.LogEvent
                (
                    _analytics.CreateEventBuilder(AppSizeReduceEvents.AssetsMapErrorEvent(AssetsFileName, version, AssetsMapUrl, ex))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build()
                );
                throw new NetworkException("Failed to retrieve assets map", ex, uri, response.StatusCode);
            }
            Log.Info($"Downloaded assets map: {json}");
            // The downloaded event is sent before parsing, so an unparsable map produces both this
            // event and the invalid event below.
            _analytics.LogEvent
            (
                _analytics.CreateEventBuilder(ES.AssetsMapDownloadedEvent(AssetsFileName, version, AssetsMapUrl))
                .ApplyFunnel("loading")
                .ApplyTimer("loading")
                .Build()
            );
            try
            {
                // A body that deserializes to null passes this step and is rejected by the null
                // check in ProcessAssetsMap.
                return JsonConvert.DeserializeObject<Assets.Model.Assets>(json);
            }
            catch (Exception ex)
            {
                Log.Error("Failed to parse assets map", ex);
                _analytics.LogEvent
                (
                    _analytics.CreateEventBuilder(ES.AssetsMapInvalidEvent(AssetsFileName, version, AssetsMapUrl, "Failed to parse assets map"))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build()
                );
                throw new RemoteResourceInvalidException("Failed to parse assets map", ex);
            }
        }

        /// <summary>
        /// Clears the previous remote packages and versions before validating. A rejected map
        /// therefore leaves the provider with no packages, or only with those added before the
        /// failing entry.
        /// </summary>
        private void ProcessAssetsMap(Assets.Model.Assets assets)
        {
            _packages.Clear();
            _versions.Clear();

            if (assets == null)
            {
                throw new RemoteResourceException("Assets map is empty!");
            }

            Version assetsVersion;
            if (!Version.TryParse(assets.Version, out assetsVersion))
            {
                throw new RemoteResourceException("Assets version is invalid!");
            }

            // The map version must compare equal to the configured version. With System.Version, a
            // two-part "1.2" compares below a three-part 1.2.0, so both must be written with the
            // same number of components.
            if (assetsVersion.CompareTo(_downloadAssetsSettings.RemoteAssetsVersion) != 0)
            {
                throw new RemoteResourceException($"Version mistmach, expectd[{_downloadAssetsSettings.RemoteAssetsVersion}], but found[{assetsVersion}]");
            }
                                    
            // Only a RemoteResourceException raised inside this block is reported to analytics;
            // the earlier checks throw without sending an event.
            try
            {
                // A map without a package list is accepted and yields no packages.
                if (assets.Packages == null)
                {
                    return;
                }

                foreach (var package in assets.Packages)
                {
                    if (string.IsNullOrWhiteSpace(package.Id))
                    {
                        throw new RemoteResourceException("Package Id is null!");
                    }

                    RemoteAssetsPackage remotePackage;
                    // Packages the content provider already has are recorded as existing and skip
                    // the version, size and crc checks.
                    if (_contentProvider.Contains(package.Id))
                    {
                        Log.Info($"Package[{package.Id}] exists locally, skipping");
                        
                        var existingAssetsPackage = CreateAssetsPackage(package);
                        _existingPackages.TryAdd(package.Id, existingAssetsPackage);
                        continue;
                    }
                    
                    // Throws on the first invalid remote package, which aborts the whole map.
                    ValidateVersions(package);
                    remotePackage = CreateAssetsPackage(package);
                    // TryAdd keeps the first package for a repeated id, and that package's version
                    // is recorded only when the add succeeds.
                    if (_packages.TryAdd(package.Id, remotePackage))
                    {
                        _versions[package.Id] = package.Version;
                    }
                }
            }
            catch (RemoteResourceException exception)
            {
                Log.Error("Failed to process assets map", exception);
                _analytics.LogEvent
                (
                    _analytics.CreateEventBuilder(AppSizeReduceEvents.AssetsMapInvalidEvent(AssetsFileName, assetsVersion.ToString(), AssetsMapUrl, exception))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build()
                );
                throw;
            }
        }

        private RemoteAssetsPackage CreateAssetsPackage(Package package)
        {
            return new RemoteAssetsPackage(package.Path)
            {
                BundleId = package.Id,
                Version = package.Version,
                Crc32 = package.Crc32,
                Size = package.Size,
                Tags = package.Tags,
                Importance = package.Importance,
                Flags = package.Flags,
                Locale = package.Locale,
                SegmentationProfile = _segmentationBinder.GetProfile(package.Id)
            };
        }

        /// <summary>
        /// Returns true only when both keys are stored, the stored cache id matches the current
        /// one, and the cached map processes without error. On any failure after the presence
        /// check, both keys are removed and the caller downloads a fresh map.
        /// </summary>
        private bool InitializeCachedAssetsMap()
        {
            if (!_settingsStorage.IsSet<Assets.Model.Assets>(AssetsFileName) || !_settingsStorage.IsSet<string>(CacheIdSetting))
            {
                Log.Trace("Assets map cache not found");
                return false;
            }

            try
            {
                // A different AssetsCacheId invalidates the cached map; for example, a stored id
                // "a" against a current "b" falls through to removal and download.
                if (_resourcesSettings.AssetsCacheId != _settingsStorage.Get<string>(CacheIdSetting, null))
                {
                    throw new AppException("Cached assets map is not valid due to cache id mismatch");
                }

                var assets = _settingsStorage.Get<Assets.Model.Assets>(AssetsFileName, null);
                if (assets == null)
                {
                    throw new AppException("Can't retrieve assets map from storage");
                }

                ProcessAssetsMap(assets);
                Log.Info("Cached assets map is valid and ready to use");

                return true;
            }
            catch (AppException ex)
            {
                Log.Warn(ex.Message);
            }
            catch (Exception ex)  // Reinitialize corrupted cache
            {
                Log.Error("Invalid cached assets map, removing...", ex);
            }

            // Removing both keys stops a rejected cache from being used again; CacheAssetsMap
            // writes them back after a successful download.
            _settingsStorage.Remove(CacheIdSetting);
            _settingsStorage.Remove(AssetsFileName);
            
            return false;
        }

        private void CacheAssetsMap(Assets.Model.Assets assets)
        {
            try
            {
                var cacheId = _resourcesSettings.AssetsCacheId;

                // The cache id is stored beside the map so that InitializeCachedAssetsMap can tell
                // whether the map is still current.
                _settingsStorage.Put(CacheIdSetting, cacheId);
                _settingsStorage.Put(AssetsFileName, assets);

                Log.Info($"Cached assets map, cache id[{cacheId}]");
            }
            catch (Exception ex)
            {
                Log.Error("Failed to cache assets map", ex);
            }
        }
        
        /// <summary>
        /// Checks remote packages only. The version must be present and parse as System.Version,
        /// Size must be positive and Crc32 must not be blank. Each failure throws a
        /// RemoteResourceException, which ProcessAssetsMap reports and rethrows.
        /// </summary>
        protected void ValidateVersions(Package package)
        {
            if (package.Version == null)
            {
                throw new RemoteResourceException("No versions provided for package");
            }
            Version version;
            if (!Version.TryParse(package.Version, out version))
            {
                throw new RemoteResourceException($"Invalid version format");
            }
            if (package.Size <= 0)
            {
                throw new RemoteResourceException("Invalid size");
            }

            if (string.IsNullOrWhiteSpace(package.Crc32))
            {
                throw new RemoteResourceException("Missing crc32");
            }
        }

        /// <summary>
        /// Takes the text after the last slash, so "packs/ui.bin" gives "ui.bin". With no slash,
        /// LastIndexOf returns -1, the start index becomes 0 and the whole name is kept.
        /// </summary>
        protected string GetPackageFileName(RemoteAssetsPackage package)
        {
            var fileName = package.FileName;
            var startIndex = fileName.LastIndexOf("/", StringComparison.Ordinal) + 1;

            return fileName.Substring(startIndex, fileName.Length - startIndex);
        }
    }
}
