/*
 * Manages the asset packages of each game resource, identified by an integer resource id. The
 * provider keeps a cached map from resource id to packages, and each package becomes a one-item
 * bundle registered with the remote resource manager and kept in _gameBundles. The map must be
 * initialized, by preparing or updating it, before packages can be registered, downloaded or
 * reported on. Update and Delete remove packages through the content registrar and the resource
 * manager, then wait for the progress reporter to show each bundle as Pending. A shared lock
 * serializes replacing a bundle's package against reading its download offset.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem;
using Linq.Extras;
using Newtonsoft.Json;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public class RemoteGameAssetsManager
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RemoteGameAssetsManager));

        private readonly ExtendedRemoteAssetsProvider _remoteAssetsProvider;
        private readonly IRemoteResourceManager<string, RemoteAssetsPackage> _remoteAssetsManager;
        private readonly RemoteAssetsBundleInitializer _remoteAssetsBundleInitializer;
        private readonly IDymanicContentRegistrar _dynamicContentRegistrar;
        private readonly RemoteGameAssetsProgressReporter _remoteGameAssetsProgressReporter;
        private readonly RemoteAssetsStorage _remoteAssetsStorage;
        private readonly ProgressReporter<string> _progressReporter;

        /// <summary>
        /// Bundle id to bundle, each bundle holding one package. ProcessNewAsset fills it, and
        /// UpdateAndInitializePackage and GetDownloadProgress read it.
        /// </summary>
        private readonly ConcurrentDictionary<string, RemoteResourceBundle<string, RemoteAssetsPackage>>
            _gameBundles = new ConcurrentDictionary<string, RemoteResourceBundle<string, RemoteAssetsPackage>>();

        /// <summary>
        /// Lock taken while a bundle's Resources list is swapped or read, so progress reads never
        /// see the list half replaced.
        /// </summary>
        private readonly object _object = new object();

        public RemoteGameAssetsManager(
            ExtendedRemoteAssetsProvider remoteAssetsProvider,
            IRemoteResourceManager<string, RemoteAssetsPackage> remoteAssetsManager,
            RemoteAssetsBundleInitializer remoteAssetsBundleInitializer,
            IDymanicContentRegistrar dynamicContentRegistrar,
            RemoteGameAssetsProgressReporter remoteGameAssetsProgressReporter,
            ProgressReporter<string> progressReporter,
            RemoteAssetsStorage remoteAssetsStorage
        )
        {
            _remoteAssetsProvider = remoteAssetsProvider;
            _remoteAssetsManager = remoteAssetsManager;
            _remoteAssetsBundleInitializer = remoteAssetsBundleInitializer;
            _dynamicContentRegistrar = dynamicContentRegistrar;
            _remoteGameAssetsProgressReporter = remoteGameAssetsProgressReporter;
            _progressReporter = progressReporter;
            _remoteAssetsStorage = remoteAssetsStorage;
        }

        public void SwitchDownloadMode(DownloadMode downloadMode)
        {
            _remoteAssetsManager.SwitchDownloadMode(downloadMode);
        }

        /// <summary>
        /// Does nothing until the resource's map is initialized. Bundle ids the manager does not
        /// know yet are registered as new bundles. Known ones are refreshed with the package from
        /// the map only when isReinitialize is true.
        /// </summary>
        public void InitDownloadedAssets(int resourceId, bool isReinitialize = false)
        {
            if (_remoteAssetsProvider.InitializedCachedGameAssetsMap(resourceId))
            {
                var gameAssetsPackages = _remoteAssetsProvider.GetResourcePackages(resourceId);

                // Taken once before the loop, so bundles registered during this loop are not in
                // it.
                var initializedBundleIds = _remoteAssetsManager.GetAllBundeIds();
                foreach (var package in gameAssetsPackages)
                {
                    string bundleId = package.BundleId;
                    if (!initializedBundleIds.Contains(bundleId))
                    {
                        ProcessNewAsset(bundleId, package);
                    }
                    else if (isReinitialize)
                    {
                        Log.Info("InitDownloadedAssets : isReinitialize = true");

                        UpdateAndInitializePackage(package);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the map cannot be prepared or lists no packages. Otherwise it queues
        /// or reprioritizes every bundle that is not downloaded yet, and returns true even if all
        /// of them were already downloaded.
        /// </summary>
        public async Task<bool> DownloadOrPrioritize(int resourceId, string resourceVersion,
            bool ensureAllowedInLimitedMode)
        {
            if (!_remoteAssetsProvider.InitializedCachedGameAssetsMap(resourceId))
            {
                Log.Info(
                    $"Start game assets map initialization. resourceVersion = {resourceVersion}, "
                    + $"resourceId = {resourceId}, " +
                    $"ensureAllowedInLimitedMode = {ensureAllowedInLimitedMode}");

                // Preparation may still leave the map uninitialized, so it is checked again.
                // Afterwards, reinitializing with true pushes the freshly prepared package
                // versions into bundles that were already registered.
                await PrepareGameAssetsMap(resourceId, resourceVersion);
                if (!_remoteAssetsProvider.InitializedCachedGameAssetsMap(resourceId))
                {
                    return false;
                }

                // Initialize game map after prepare map   
                InitDownloadedAssets(resourceId, true);
            }

            var gameAssetsPackages = _remoteAssetsProvider.GetResourcePackages(resourceId);
            if (gameAssetsPackages.Count == 0)
            {
                return false;
            }

            foreach (var package in gameAssetsPackages)
            {
                string bundleId = package.BundleId;


                if (_remoteAssetsManager.IsDownloaded(bundleId))
                {
                    continue;
                }

                _remoteAssetsManager.DownloadOrPrioritize(bundleId, ensureAllowedInLimitedMode);
            }

            return true;
        }

        public void CancelDownload(int resourceId)
        {
            var gameAssetsPackages = _remoteAssetsProvider.GetResourcePackages(resourceId);
            foreach (var package in gameAssetsPackages)
            {
                string bundleId = package.BundleId;
                _remoteAssetsManager.CancelDownload(bundleId);
            }
        }

        /// <summary>
        /// Before the map is initialized, only IsPending is reported. Afterwards, the per-package
        /// flags are combined: a flag is set if any package has it, except IsDownloaded, which
        /// needs all packages. With no packages, TrueForAll gives true. HasUpdate comes from
        /// comparing the resource version, not from the packages.
        /// </summary>
        public RemoteResourceStatus GetStatus(int resourceId, string version)
        {
            var packageStatuses = new List<RemoteResourceStatus>();
            var initialized = _remoteAssetsProvider.InitializedCachedGameAssetsMap(resourceId);
            if (!initialized)
            {
                return new RemoteResourceStatus
                {
                    IsDownloading = false,
                    IsInQueue = false,
                    IsDownloaded = false,
                    HasUpdate = false,
                    IsPending = true,
                    IsDelayed = false
                };
            }

            var gameAssetsPackages = _remoteAssetsProvider.GetResourcePackages(resourceId);
            foreach (var package in gameAssetsPackages)
            {
                var status = _remoteAssetsManager.GetStatus(package.BundleId, false);
                packageStatuses.Add(status);
            }

            return new RemoteResourceStatus
            {
                IsDownloading = packageStatuses.Any(x => x.IsDownloading),
                IsInQueue = packageStatuses.Any(x => x.IsInQueue),
                IsDownloaded = packageStatuses.TrueForAll(x => x.IsDownloaded),
                HasUpdate = HasUpdateV3(resourceId, version),
                IsPending = packageStatuses.Any(x => x.IsPending),
                IsDelayed = packageStatuses.Any(x => x.IsDelayed)
            };
        }

        /// <summary>
        /// Returns 0 until the map is initialized, and the summed package sizes after that.
        /// </summary>
        public int GetSize(int resourceId, string resourceVersion)
        {
            if (!_remoteAssetsProvider.InitializedCachedGameAssetsMap(resourceId))
            {
                return 0;
            }

            return GetCalculatedSize(resourceId);
        }

        /// <summary>
        /// Adds the Size of every package in the map. For example, packages of 1000 and 2500 give
        /// 3500.
        /// </summary>
        private int GetCalculatedSize(int resourceId)
        {
            var assetsPackages = _remoteAssetsProvider.GetResourcePackages(resourceId);
            int totalSize = 0;
            foreach (var package in assetsPackages)
            {
                totalSize += package.Size;
            }

            return totalSize;
        }

        /// <summary>
        /// Compares the given version string with the cached game version. Server "1.2.0" against
        /// cached 1.1.5 compares greater, so an update is reported. Equal versions report none, and
        /// malformed text makes the Version constructor throw.
        /// </summary>
        private bool HasUpdateV3(int resourceId, string version)
        {
            var resourceServerVersion = new Version(version);

            var resourceCachedVersion = _remoteAssetsProvider.GetGameVersion(resourceId);
            return resourceServerVersion.CompareTo(resourceCachedVersion) > 0;
        }

        /// <summary>
        /// The mirror of HasUpdateV3: the result is true only when the server version is lower than
        /// the cached one, and equal versions give false from both methods.
        /// </summary>
        public bool IsV3Downgraded(int resourceId, string version)
        {
            Version resourceServerVersion = new Version(version);
            Version resourceCachedVersion = _remoteAssetsProvider.GetGameVersion(resourceId);
            return resourceServerVersion.CompareTo(resourceCachedVersion) < 0;
        }

        /// <summary>
        /// Refreshes the map to the given version and registers any new bundles. It then records
        /// every package's status before changing anything. All packages with an update are
        /// deleted, each one waited on, before any package is swapped in and queued, and pending
        /// packages are queued as well. Returns false when the map is not initialized or lists no
        /// packages.
        /// </summary>
        public async Task<bool> Update(int resourceId, Version resourceVersion)
        {
            Log.Info($"Update machine {resourceId} with version {resourceVersion}");

            await _remoteAssetsProvider.UpdateGameAssetsMap(resourceId, resourceVersion.ToString());
            if (!_remoteAssetsProvider.InitializedCachedGameAssetsMap(resourceId))
            {
                return false;
            }

            // Initialize game map after update
            InitDownloadedAssets(resourceId);
            // InitDownloadedAssets runs without reinitializing here, so existing bundles keep
            // their old package until the HasUpdate pass below swaps it.
            if (!_remoteAssetsProvider.InitializedCachedGameAssetsMap(resourceId))
            {
                return false;
            }

            var gamePackages = _remoteAssetsProvider.GetResourcePackages(resourceId);
            if (gamePackages.Count == 0)
            {
                return false;
            }

            // Statuses are captured before any deletion, so the later passes decide from the state
            // at the start of the update and not from the Pending state that deletion produces.
            var packageStatuses = new Dictionary<string, RemoteResourceStatus>();

            foreach (var package in gamePackages)
            {
                var status = _remoteAssetsManager.GetStatus(package.BundleId, false);
                packageStatuses.Add(package.BundleId, status);
            }

            foreach (var package in gamePackages)
            {
                if (packageStatuses[package.BundleId].HasUpdate)
                {
                    await DeletePackageAndWait(package);
                }
            }

            foreach (var package in gamePackages)
            {
                var status = packageStatuses[package.BundleId];
                if (status.HasUpdate)
                {
                    Log.Info($"Update bundle {package.BundleId}");

                    UpdateAndInitializePackage(package);
                    _remoteAssetsManager.DownloadOrPrioritize(package.BundleId, false);
                }
                else if (status.IsPending)
                {
                    _remoteAssetsManager.DownloadOrPrioritize(package.BundleId, false);
                }
            }

            return true;
        }

        /// <summary>
        /// Starts the deletion, then polls the bundle's progress state every millisecond. It has no
        /// timeout and returns only once the state reads Pending.
        /// </summary>
        private async Task DeletePackageAndWait(RemoteAssetsPackage remoteAssetsPackage)
        {
            Log.Info($"Delete bundle {remoteAssetsPackage.BundleId}");

            DeletePackage(remoteAssetsPackage);

            while (_progressReporter.GetState(remoteAssetsPackage.BundleId).ProgressState !=
                   ProgressState.Pending)
            {
                await Task.Delay(1);
            }
        }

        /// <summary>
        /// Replaces the bundle's package and reinitializes the bundle only when the version of its
        /// first resource differs from the given package. The bundle must already be in
        /// _gameBundles, or only an error is logged.
        /// </summary>
        private void UpdateAndInitializePackage(RemoteAssetsPackage package)
        {
            if (_gameBundles.TryGetValue(package.BundleId, out var gameBundle))
            {
                lock (_object)
                {
                    Log.Info($"UpdateAndInitializePackage bundle id  = {gameBundle.Id}");

                    var list = gameBundle.Resources;
                    if (list.First().Version != package.Version)
                    {
                        list.Clear();
                        list.Add(package);

                        _remoteAssetsBundleInitializer.InitializeBundle(gameBundle);
                    }
                }
            }
            else
            {
                Log.Error($"requested BundleId = {package.BundleId} was not found");
            }
        }

        public int GetResourceIdByPackage(string packageId)
        {
            return _remoteAssetsProvider.GetResourceIdByPackage(packageId);
        }

        private async Task PrepareGameAssetsMap(int resourceId, string resourceVersion)
        {
            await _remoteAssetsProvider.PrepareGameAssetsMap(resourceId, resourceVersion);
        }

        /// <summary>
        /// Deletes the packages one at a time, waiting for each, then drops the game from the
        /// provider and resets its progress to 0 and Pending.
        /// </summary>
        public async Task Delete(int resourceId)
        {
            var gameAssetsPackages = _remoteAssetsProvider.GetResourcePackages(resourceId);
            foreach (var package in gameAssetsPackages)
            {
                await DeletePackageAndWait(package);
            }

            _remoteAssetsProvider.DeleteGame(resourceId);
            _remoteGameAssetsProgressReporter.SetProgress(resourceId, 0.0f);
            _remoteGameAssetsProgressReporter.SetProgressState(resourceId, ProgressState.Pending);
        }

        /// <summary>
        /// The bundle id serves both as the bundle's Id and as the single id passed to the manager,
        /// and the bundle is stored in _gameBundles before the manager processes it.
        /// </summary>
        private void ProcessNewAsset(string packageId, RemoteAssetsPackage package)
        {
            // We load only registered in loading system packages for now
            var gameBundle = new RemoteResourceBundle<string, RemoteAssetsPackage>
            {
                Id = packageId,
                Resources = {package}
            };

            Log.Info($"Process new game asset: {packageId}");

            _gameBundles[packageId] = gameBundle;
            _remoteAssetsManager.ProcessNewBundles(new[] {gameBundle}, new[] {packageId}, Array.Empty<string>());
        }

        /// <summary>
        /// Clears the content node first, then unregisters the content, and only then deletes the
        /// bundle from the resource manager.
        /// </summary>
        private void DeletePackage(RemoteAssetsPackage package)
        {
            ClearNodeChildren(package.BundleId);

            _dynamicContentRegistrar.UnregisterContent(package.BundleId);
            _remoteAssetsManager.Delete(package.BundleId);
        }


        /// <summary>
        /// Works only when the registrar is a DynamicContentProvider, and does nothing otherwise.
        /// The children are copied to an array first, because removing them while enumerating the
        /// live collection would change it during the loop. The node is disposed afterwards.
        /// </summary>
        private void ClearNodeChildren(string path)
        {
            var dynamicProvider = _dynamicContentRegistrar as DynamicContentProvider;
            if (dynamicProvider == null)
            {
                return;
            }

            if (!dynamicProvider.Contains(path))
            {
                Log.Error($"There is no any packages by path = {path}.");
                return;
            }

            ContentNode node = dynamicProvider.Get(path);
            var children = node.Children.ToArray();

            foreach (var child in children)
            {
                node.RemoveChild(child);
            }

            node.Dispose();
        }

        /// <summary>
        /// Divides the summed Offset of each tracked bundle's first resource by the summed package
        /// sizes. For example, sizes 100 and 300 with offsets 100 and 50 give 150 / 400 = 0.375. A
        /// package with no entry in _gameBundles adds its size but no offset.
        /// </summary>
        public float GetDownloadProgress(int resourceId)
        {
            var packages = _remoteAssetsProvider.GetResourcePackages(resourceId);
            int maxSize = 0;
            int curSize = 0;
            foreach (var package in packages)
            {
                maxSize += package.Size;
                if (_gameBundles.TryGetValue(package.BundleId, out var bundle))
                {
                    lock (this._object)
                    {
                        Log.Info($"GetDownloadProgress from bundleId = {bundle.Id} ");

                        if (!bundle.Resources.IsNullOrEmpty() && bundle.Resources[0] != null)
                        {
                            curSize += (bundle.Resources[0].Offset);
                        }
                    }
                }
            }

            return (float)curSize / maxSize;
        }
    }

    /// <summary>
    /// Holds one progress object per resource id, created on first access as Pending at 0. It
    /// raises Downloaded whenever a state is set to Completed.
    /// </summary>
    public class RemoteGameAssetsProgressReporter
    {
        private readonly object _statesSync = new object();
        private readonly ConcurrentDictionary<int, RemoteResources.Progress<int>> _gameProgress =
            new ConcurrentDictionary<int, RemoteResources.Progress<int>>();

        /// <summary>
        /// Starts with a no-op handler, so raising the event never hits a null delegate.
        /// </summary>
        public event Action<int> Downloaded = (int a) => { };


        public void SetProgress(int resourceId, float progressValue)
        {
            GetProgress(resourceId).Value = progressValue;
        }

        public void SetProgressState(int resourceId, ProgressState progressState)
        {
            GetProgress(resourceId).ProgressState = progressState;

            if (progressState == ProgressState.Completed)
            {
                Downloaded(resourceId);
            }
        }

        /// <summary>
        /// Double-checked creation: the lock-free lookup handles the common case, and the second
        /// lookup under the lock ensures concurrent first callers for one id all get the same
        /// object.
        /// </summary>
        public RemoteResources.Progress<int> GetProgress(int resourceId)
        {
            if (!_gameProgress.TryGetValue(resourceId, out var p))
            {
                lock (_statesSync)
                {
                    if (!_gameProgress.TryGetValue(resourceId, out p))
                    {
                        p = _gameProgress[resourceId] = new RemoteResources.Progress<int>
                        {
                            Id = resourceId,
                            ProgressState = ProgressState.Pending,
                            Value = 0.0f
                        };
                    }
                }
            }

            return p;
        }
    }
}
