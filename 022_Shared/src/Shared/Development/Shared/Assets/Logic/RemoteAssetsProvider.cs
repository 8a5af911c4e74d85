/*
 * Loads the remote assets map and answers lookups about its packages, versions and groups.
 * Initialize first tries a map cached in key-value storage, which it accepts only if the stored
 * cache id equals the dynamic config value. Otherwise it downloads the JSON map, processes it, and
 * only then caches it, so a map that fails processing is never stored. Processing rebuilds four
 * lookup tables, leaving out packages whose content already exists locally. Package lookups return
 * clones, while the version lookups use dictionary indexers that throw for unknown ids. All
 * lookups depend on Initialize having completed.
 */
using System;
using System.Collections.Generic;
using RemoteResources;
using Core;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using System.Linq;
using System.Threading.Tasks;
using Core.Http;
using DynamicConfig;
using EventStreaming;
using Newtonsoft.Json;
using SYDENOR.Common.Network;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Assets.Model;

namespace BRITEVEX.Shared.Assets.Logic
{
	public class RemoteAssetsProvider : IRemoteResourceProvider<string, RemoteAssetsPackage>
	{
		/// <summary>
		/// Used both as the map's file name in the URL and as the storage key for the cached map.
		/// </summary>
		private const string AssetsFileName = @"assets.json";
		private const string CacheIdSetting = @"cache_id";

		private readonly UriResolver _uriResolver;
		private readonly HttpService _httpService;
		private readonly ResourceManager _resourceManager;
		private readonly IDynamicConfig _dynamicConfig;
		private readonly IKeyValueStorage _settingsStorage;
		private readonly IRemoteResourceLogger _logger;
		
		private readonly IEventStreaming _eventStreaming;
	    
		/// <summary>
		/// Built from the remote assets version, so each assets version has its own map URL.
		/// </summary>
		public readonly string AssetsMapUrl;

		/// <summary>
		/// Group id → packages of that group that are not already present locally.
		/// </summary>
		private readonly Dictionary<string, List<RemoteAssetsPackage>> _groups;
		/// <summary>
		/// Package id → package, holding only packages not present locally.
		/// </summary>
		private readonly Dictionary<string, RemoteAssetsPackage> _packages;
		/// <summary>
		/// Package id → all valid versions, sorted from oldest to newest.
		/// </summary>
		private readonly Dictionary<string, PackageVersion[]> _versions;
		/// <summary>
		/// Package id → newest version, which is the last element after sorting.
		/// </summary>
		private readonly Dictionary<string, PackageVersion> _lastVersions;

		public RemoteAssetsProvider(
			UriResolver uriResolver,
			HttpService httpService, 
			ResourceManager resourceManager, 
			IDynamicConfig dynamicConfig,
			IKeyValueStorage settingsStorage, 
			IRemoteResourceLogger logger,
			IEventStreaming eventStreaming)
		{
			_uriResolver = uriResolver;
			_httpService = httpService;
			_resourceManager = resourceManager;
			_dynamicConfig = dynamicConfig;
			_settingsStorage = settingsStorage;
			_logger = logger;
			_eventStreaming = eventStreaming;

			AssetsMapUrl = _uriResolver.ResolveAssets (_resourceManager.RemoteAssetsVersion + "/" + AssetsFileName);
            
			_groups = new Dictionary<string, List<RemoteAssetsPackage>> ();
			_packages = new Dictionary<string, RemoteAssetsPackage> ();
			_versions = new Dictionary<string, PackageVersion[]> ();
			_lastVersions = new Dictionary<string, PackageVersion> ();
		}
        
		/// <summary>
		/// Groups are checked before single packages. The result holds clones, so callers cannot
		/// change the provider's tables, and it is null for an unknown id.
		/// </summary>
		public List<RemoteAssetsPackage> GetRemoteResources (string bundleId)
		{
			List<RemoteAssetsPackage> assetsPackages;
			if (_groups.TryGetValue (bundleId, out assetsPackages)) {
				assetsPackages = assetsPackages.Select(r => r.Clone()).ToList();
			} else if (_packages.ContainsKey (bundleId)) {
				assetsPackages = new List<RemoteAssetsPackage> (1) { _packages[bundleId].Clone() };	
			}
			return assetsPackages;
		}

		public bool IsPackage (string id)
		{
			return _packages.ContainsKey (id);
		}

		public List<PackageVersion> GetVersions (string id)
		{
			return _versions [id].ToList ();
		}

		public PackageVersion GetLastVersion (string id)
		{
			return _lastVersions [id];
		}

		public PackageVersion GetVersion (string id, string version)
		{
			// Returns null when no entry matches the version string exactly.
			return _versions [id].FirstOrDefault (v => v.Version == version);
		}

		/// <summary>
		/// Changes the given package in place. For example, bundle "x" with newest version "1.4"
		/// gets the URL resolved from "x/1.4/package.zip".
		/// </summary>
		public void SetLastVersion(RemoteAssetsPackage package)
		{
			var bundleId = package.BundleId;
			var version = _lastVersions[bundleId].Version;
            
			package.Version = version;
			package.Url = _uriResolver.ResolveAssets (bundleId + "/" + version + "/package.zip");
		}

		public string ResolveUri (RemoteAssetsPackage package)
		{
			return ResolveUri (package.BundleId, package.Version);
		}

		public string ResolveUri (string id, string version)
		{
			return _uriResolver.ResolveAssets (id + "/" + version + "/package.zip");
		}

		public bool IsGroup (string id)
		{
			return _groups.ContainsKey (id);
		}

		public List<RemoteAssetsPackage> GetRemotePackages ()
		{
			return _packages.Values.Select (p => p.Clone ()).ToList ();
		}

		public ICollection<string> GetPackagesId ()
		{
			// Returns the dictionary's live key collection, which changes when the map is
			// processed again.
			return _packages.Keys;
		}

		#region Initialization

		public async Task Initialize ()
		{
			// The download path runs only when the cache is absent or rejected.
			if (!InitializeCachedAssetsMap ()) {
				var assetsMap = await DownloadAssetsMap ().ConfigureAwait (false);
				ProcessAssetsMap (assetsMap);
				CacheAssetsMap (assetsMap);
			}
		}

		private async Task<Model.Assets> DownloadAssetsMap ()
		{
			string jsonResult;

			_logger.Info("Downloading asstes map...");

			// Adds a random number so that each request uses a different URL.
			var uriString = AssetsMapUrl + "&rnd=" + new Random().Next(int.MaxValue);

			var response = await _httpService.GetStringResponse(HttpMethod.Get, uriString).ConfigureAwait(false);
			
			try
			{
				// A failure to get the result is logged, reported, and rethrown as
				// NoResponseException.
				jsonResult = response.GetResult();
			}
			catch (Exception e)
			{
				var error = "Failed to retrieve assets map";

				_logger.Error(error, e);
				_eventStreaming.SendEvent(new AssetsMapErrorEvent(AssetsMapUrl, error));

				throw new NoResponseException(error, e, false);
			}

			_logger.Info("Downloaded assets map: " + jsonResult);
			_eventStreaming.SendEvent(new AssetsMapDownloadedEvent(AssetsMapUrl));

			Model.Assets assets;

			try
			{
				// A parse failure is rethrown as RemoteResourceInvalidException.
				assets = JsonConvert.DeserializeObject<Model.Assets>(jsonResult);
			}
			catch (Exception exception)
			{
				var error = "Failed to parse assets map";

				_logger.Fatal(error, exception);
				_eventStreaming.SendEvent(new AssetsMapInvalidEvent(AssetsMapUrl, error));

				throw new RemoteResourceInvalidException(error, exception);
			}

			return assets;
		}
		
		private void ProcessAssetsMap (Model.Assets assets) {

			// The tables are cleared before the version check, so a mismatch leaves them empty.
			_packages.Clear ();
			_versions.Clear ();
			_lastVersions.Clear ();
			_groups.Clear ();
			
			// This check sits outside the try, so the mismatch AppException propagates without an
			// AssetsMapInvalidEvent.
			if (assets.Version != _resourceManager.RemoteAssetsVersion) {
				throw new AppException(string.Format("Version mistmach, expectd[{0}], but found[{1}]",
					_resourceManager.RemoteAssetsVersion, assets.Version));
			}

			try {
				if (assets.Packages == null)
					return;

				foreach (var package in assets.Packages)
				{
					// Packages already present locally are skipped and appear in no table.
					if (_resourceManager.ContentManagerExists(package.Id))
					{
						_logger.Info(string.Format("Package[{0}] exists locally, skipping", package.Id));

						continue;
					}

					var assetsPackage = new RemoteAssetsPackage
					{
						BundleId = package.Id,
						FileName = package.Id + "/package.zip"
					};

					_packages[package.Id] = assetsPackage;

					// Versions are compared numerically, not as strings. For example, "1.2",
					// "1.10", "1.9" sorts to 1.2, 1.9, 1.10, so 1.10 becomes the newest.
					var versions = Validate(package.Versions);
					_versions[package.Id] = versions;
					_lastVersions[package.Id] = versions.Last();
				}

				if (assets.Groups != null) {
					foreach (var group in assets.Groups)
					{
						// Members present locally are dropped. A reference missing from _packages
						// throws, and the catch below wraps that in an AppException.
						var resources = group.Packages
							.Where(packageReference => !_resourceManager.ContentManagerExists(packageReference.Ref))
							.Select(packageReference => _packages[packageReference.Ref]).ToList();
						
						_groups[group.Id] = resources;
					}
				}

			} catch (Exception e) {

				// Any processing failure becomes an AppException after logging and an invalid-map
				// event.
				var error = "Failed to process assets map";

				_logger.Fatal (error, e);
				_eventStreaming.SendEvent (new AssetsMapInvalidEvent(AssetsMapUrl, error));

				throw new AppException (error, e);
			}
		}

		private bool InitializeCachedAssetsMap ()
		{
			// Both the map and its cache id must be stored before the cache is considered.
			if (!_settingsStorage.IsSet (AssetsFileName) || !_settingsStorage.IsSet (CacheIdSetting)) {
				_logger.Info ("Assets map cache not found");
				return false;
			} else {
				try {
					var cacheId = _dynamicConfig.Get<string>("other:assets_cache_id");
					if (cacheId != _settingsStorage.Get<string>(CacheIdSetting, null))
						throw new AppException("Cached assets map is not valid due to cache id mismatch");

					var assets = _settingsStorage.Get<Model.Assets> (AssetsFileName, null);
					if (assets == null)
						throw new AppException("Can't retrieve assets map from storage");

					ProcessAssetsMap (assets);
					_logger.Info ("Cached assets map is valid and ready to use");
					return true;
				} catch (AppException e) {
					_logger.Error ("Invalid cached assets map, removing...", e);
					_settingsStorage.Remove (CacheIdSetting);
					_settingsStorage.Remove (AssetsFileName);
				}
			}
			return false;
		}

		private void CacheAssetsMap(Model.Assets assets) {
			try
			{
				// The cache id is read at caching time. Failures here are only logged, so
				// Initialize still succeeds with the processed map.
				var cacheId = _dynamicConfig.Get<int>("other:assets_cache_id");

				_settingsStorage.Put(CacheIdSetting, cacheId);
				_settingsStorage.Put(AssetsFileName, assets);

				_logger.Info(String.Format("Cached assets map, cache id[{0}]", cacheId));
			}
			catch (Exception exception)
			{
				_logger.Error("Failed to cache assets map", exception);
			}
		}

		#endregion


		private PackageVersion[] Validate (PackageVersion[] versions)
		{
			// A package with no versions makes processing fail.
			if (versions == null || versions.Length == 0) {
				throw new ArgumentException ("versions");
			}

			Version version;
			foreach (var item in versions) {
				if (!Version.TryParse (item.Version, out version)) {
					throw new Exception ("Invalid version format");
				}
				if (item.Size <= 0) {
					throw new Exception ("Invalid size");
				}
				if (string.IsNullOrWhiteSpace (item.Crc32)) {
					throw new Exception ("Missing crc32");
				}
			}

			// Sorts the array in place from oldest to newest, so callers can take the last element
			// as the newest.
			Array.Sort (versions, new VersionComparer ());

			return versions;
		}
		
		private class VersionComparer : IComparer<PackageVersion>
		{
			/// <summary>
			/// Compares by parsed System.Version. Validate has already checked that every entry
			/// parses.
			/// </summary>
			public int Compare(PackageVersion x, PackageVersion y)
			{
				Version xVersion;
				Version.TryParse (x.Version, out xVersion);
				Version yVersion;
				Version.TryParse (y.Version, out yVersion);
				return xVersion.CompareTo (yVersion);
			}
		}
	}
}
