/*
 * Drives download of remote asset packages grouped by tag. The package list is read from the
 * provider at construction, and each tag is resolved to bundle ids that are passed to the remote
 * resource manager. Downloads start or cancel as tag and global permissions change. Wait keeps one
 * TaskCompletionSource per tag, and each package-initialized event re-checks those tags. A tag's
 * source completes once every one of its packages is downloaded and present in the content
 * provider. Subclasses widen the package set through the virtual GetAllPackages, GetAllBundeIds
 * and IsAllPackagesReady.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem;
using RemoteResources;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public class RemoteAssetsHandler : IRemoteAssetsHandler, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteAssetsHandler");
        protected readonly IReadOnlyCollection<RemoteAssetsPackage> AllPackages;
        protected readonly IRemoteResourceManager<string, RemoteAssetsPackage> RemoteAssetsManager;
        protected readonly IContentProvider ContentProvider;
        private readonly RemoteResourceBundleRepository<string, RemoteAssetsPackage> _remoteResourceBundleRepository;
        /// <summary>
        /// Keyed by BundleId and built from the remote packages only. AddOnDemandAsset uses it to
        /// find the package for an id the manager does not yet know.
        /// </summary>
        private readonly Dictionary<string, RemoteAssetsPackage> _packagesByIds;
        private readonly RemoteAssetsEventAggregator _remoteAssetsEventAggregator;
        /// <summary>
        /// One pending waiter per tag. In this class a waiter is only ever completed with true, in
        /// CheckActiveTasks, which then removes it.
        /// </summary>
        private readonly ConcurrentDictionary<string, TaskCompletionSource<bool>> _activeTaskMonitors;
        private readonly IAssetsDownloadPermissionComponent _downloadPermissionComponent;
        private readonly int _defaultDownloadTimeout;
        private readonly int _assetsTotalSize;
        private readonly AssetsDownloadFlow _autoDownloadFlow;

        protected readonly IDownloadAssetsSettings DownloadAssetsSettings;

        public int DefaultDownloadTimeout => _defaultDownloadTimeout;
        public int AssetsTotalSize => _assetsTotalSize;

        public RemoteAssetsHandler(ExtendedRemoteAssetsProvider remoteAssetsProvider,
            IRemoteResourceManager<string, RemoteAssetsPackage> remoteAssetsManager,
            RemoteAssetsEventAggregator remoteAssetsEventAggregator,
            IDownloadAssetsSettings downloadAssetsSettings,
            IAssetsDownloadPermissionComponent downloadPermissionComponent,
            IContentProvider contentProvider,
            IRemoteResourcesSettings resourcesSettings,
            RemoteResourceBundleRepository<string, RemoteAssetsPackage> remoteResourceBundleRepository,
            AssetsDownloadFlow autoDownloadFlow)
        {
            RemoteAssetsManager = remoteAssetsManager;
            _remoteAssetsEventAggregator = remoteAssetsEventAggregator;
            DownloadAssetsSettings = downloadAssetsSettings;
            _downloadPermissionComponent = downloadPermissionComponent;
            ContentProvider = contentProvider;
            _remoteResourceBundleRepository = remoteResourceBundleRepository;
            _activeTaskMonitors = new ConcurrentDictionary<string, TaskCompletionSource<bool>>();
            _autoDownloadFlow = autoDownloadFlow;
            AllPackages = remoteAssetsProvider.GetRemotePackages();
            // ToDictionary throws if two remote packages share a BundleId, so such a package list
            // makes the constructor fail.
            _packagesByIds = AllPackages.ToDictionary(package => package.BundleId, package => package);

            _defaultDownloadTimeout = resourcesSettings.DefaultTagDownloadTimeoutSec;
            // Sum of remote package sizes only, computed once. For example, packages of 10 and 5
            // give 15.
            _assetsTotalSize = AllPackages.Sum(item => item.Size);
            // Unsubscribed in Dispose together with the two permission handlers below.
            _remoteAssetsEventAggregator.RemoteAssetsPackageInitialized.SubscribeWithReplay(CheckActiveTasks);

            _downloadPermissionComponent.GlobalPermissionUpdated += OnGlobalPermissionUpdated;
            _downloadPermissionComponent.TagPermissionUpdated += OnTagPermissionUpdated;
        }

        public void Dispose()
        {
            // Monitors are dropped without being completed, so Wait calls still awaiting them do
            // not resume through this handler.
            _activeTaskMonitors.Clear();
            _downloadPermissionComponent.GlobalPermissionUpdated -= OnGlobalPermissionUpdated;
            _downloadPermissionComponent.TagPermissionUpdated -= OnTagPermissionUpdated;
            _remoteAssetsEventAggregator.RemoteAssetsPackageInitialized.Unsubscribe(CheckActiveTasks);
        }

        /// <summary>
        /// Returns false at once without tag permission. Otherwise it returns true if the tag is
        /// ready now, or waits for the tag's monitor.
        /// </summary>
        public async Task<bool> Wait(string tag)
        {
            var permission = await _downloadPermissionComponent.GetTagPermission(tag);
            if (permission)
            {
                var result = IsAllPackagesReadyByTag(tag);
                // A tag with no packages gets no monitor, since nothing could complete it. It
                // returns false, because an empty id list is never ready.
                if (!result && GetResourceIdsByTag(tag).Length > 0)
                {
                    var monitor = GetTaskByTag(tag);
                    // Readiness is checked again after the monitor is registered. This covers a
                    // last package that initializes between the first check and GetTaskByTag,
                    // whose event would otherwise find no monitor to complete.
                    result = IsAllPackagesReadyByTag(tag) || await monitor;
                }

                return result;
            }

            return false;
        }

        public void RequestResources(string tag)
        {
            RequestResources(tag, false);
        }

        /// <summary>
        /// Ids are skipped when the download flow marks them ineligible. Ids the manager does not
        /// know are registered first, then downloaded unless already downloaded. forceReload queues
        /// them even when already downloaded.
        /// </summary>
        public void RequestResources(string tag, bool forceReload)
        {
            if (!_downloadPermissionComponent.HasTagPermission(tag))
            {
                return;
            }
            
            var packageIds = GetResourceIdsByTag(tag);
            var allPackages = GetAllBundeIds();
            
            foreach (var packageId in packageIds)
            {
                if (!_autoDownloadFlow.EligibleForDownload(packageId))
                {
                    Log.Trace($"Asset '{packageId}' isn't enabled for download, skipping.");
                    continue;
                }

                // This must run before the download call so the manager knows the bundle it is
                // asked to fetch.
                if (!allPackages.Contains(packageId))
                {
                    AddOnDemandAsset(packageId);
                }

                if (!RemoteAssetsManager.IsDownloaded(packageId) || forceReload)
                {
                    RemoteAssetsManager.DownloadOrPrioritize(packageId, true);
                }
            }
        }

        public bool IsAssetsAvailable(string tag)
        {
            return IsAllPackagesReadyByTag(tag);
        }
        
        /// <summary>
        /// Looks only at AllPackages, so packages a subclass adds through GetAllPackages are not
        /// counted. For example, A(tags x, size 10) and B(tags x,y, size 5) give 15 for "x".
        /// </summary>
        public int GetSizeByTag(string tag)
        {
            return AllPackages.Where(assetsPackage => assetsPackage.Tags.Contains(tag))
                .Sum(assetsPackage => assetsPackage.Size);
        }

        public int GetSizeByImportance(PackageImportance importance)
        {
            return AllPackages.Where(assetsPackage => assetsPackage.Importance == importance)
                .Sum(assetsPackage => assetsPackage.Size);
        }

        /// <summary>
        /// Runs on the thread pool. It sums, for each downloaded bundle id, the sizes of that
        /// bundle's resources as stored in the bundle repository.
        /// </summary>
        public Task<int> GetDownloadedSizeAsync()
        {
            return Task.Run(() => GetAllBundeIds().Where(bundleId => RemoteAssetsManager.IsDownloaded(bundleId)).Sum(bundleId => GetSizeByBundleId(bundleId)));
        }

        private int GetSizeByBundleId(string bundleId)
        {
            var bundle = _remoteResourceBundleRepository.Get<RemoteResourceBundle<string, RemoteAssetsPackage>>(bundleId); 
            return bundle.Resources.Sum(r => r.Size);
        }

        protected virtual IReadOnlyCollection<RemoteAssetsPackage> GetAllPackages()
        {
            return AllPackages;
        }

        protected virtual string[] GetAllBundeIds()
        {
            return RemoteAssetsManager.GetAllBundeIds();
        }

        private void OnGlobalPermissionUpdated(bool isDownloadPermitted)
        {
            if (isDownloadPermitted)
            {
                ResumeDownloading();
            }
            else
            {
                SuspendDownloading();
            }
        }

        private void OnTagPermissionUpdated(string tag, bool isDownloadPermitted)
        {
            if (isDownloadPermitted)
            {
                RequestResources(tag);
            }
            else
            {
                SuspendByTag(tag);
            }
        }

        /// <summary>
        /// Cancels every known bundle. Waiters already registered in _activeTaskMonitors stay
        /// pending.
        /// </summary>
        private void SuspendDownloading()
        {
            foreach (var packageId in GetAllBundeIds())
            {
                RemoteAssetsManager.CancelDownload(packageId);
            }
        }

        private void SuspendByTag(string tag)
        {
            foreach (var packageId in GetResourceIdsByTag(tag))
            {
                RemoteAssetsManager.CancelDownload(packageId);
            }
        }

        /// <summary>
        /// Re-queues every bundle the content provider lacks, judged by content presence rather
        /// than IsDownloaded. Tag permissions and download-flow eligibility are not checked here.
        /// </summary>
        private void ResumeDownloading()
        {
            foreach (var bundleId in GetAllBundeIds())
            {
                if (!ContentProvider.Contains(bundleId))
                {
                    RemoteAssetsManager.DownloadOrPrioritize(bundleId, true);
                }
            }
        }

        /// <summary>
        /// Iterates over a snapshot so that entries can be removed during the loop. Only tags whose
        /// package list includes the initialized package are re-checked.
        /// </summary>
        private void CheckActiveTasks(string packageId)
        {
            foreach (var task in _activeTaskMonitors.ToArray())
            {
                var packageIds = GetResourceIdsByTag(task.Key);
                if (packageIds.Contains(packageId) && IsAllPackagesReady(packageIds))
                {
                    task.Value.TrySetResult(true);
                    _activeTaskMonitors.TryRemove(task.Key, out _);
                }
            }
        }

        /// <summary>
        /// GetOrAdd makes concurrent waiters on one tag share a single TaskCompletionSource. A new
        /// source is allocated on every call even when an existing one is returned.
        /// </summary>
        private Task<bool> GetTaskByTag(string tag)
        {
            var task = _activeTaskMonitors.GetOrAdd(tag, new TaskCompletionSource<bool>());
            return task.Task;
        }

        /// <summary>
        /// Goes through the virtual GetAllPackages, so subclass packages count. An empty result
        /// while downloading from the server logs an error and breaks into an attached debugger.
        /// </summary>
        private string[] GetResourceIdsByTag(string tag)
        {
            var packageIds = GetAllPackages().Where(item => item.Tags.Contains(tag))
                .Select(item => item.BundleId).ToArray();
            
            if (packageIds.Length == 0 && DownloadAssetsSettings.DownloadFromServer)
            {
                Log.Error($"No packages found for tag {tag}. Probably there are no assets configured with this tag");
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
            }

            return packageIds;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an id missing from the remote packages. Only
        /// OnDemand packages are registered, each as a one-package bundle passed to
        /// ProcessNewBundles.
        /// </summary>
        private void AddOnDemandAsset(string packageId)
        {
            var package = _packagesByIds[packageId];
            if (package.Importance == PackageImportance.OnDemand)
            {
                var bundle = new RemoteResourceBundle<string, RemoteAssetsPackage>
                {
                    Id = packageId,
                    Resources = {package}
                };
                
                Log.Info($"Adding on demand asset to queue: {packageId}");
                RemoteAssetsManager.ProcessNewBundles(new[] { bundle }, new[] { packageId }, new string[] { });
            }
            else
            {
                Log.Error($"Package {package.FileName} has importance {package.Importance} and could not be requested to load");
            }
        }

        private bool IsAllPackagesReadyByTag(string tag)
        {
            // When assets are not downloaded from the server, every tag is treated as ready.
            if (!DownloadAssetsSettings.DownloadFromServer)
            {
                return true;
            }

            var packageIds = GetResourceIdsByTag(tag);
            Log.Info($"This list of packages {string.Join(",", packageIds)} found for tag {tag}");
            return IsAllPackagesReady(packageIds);
        }

        /// <summary>
        /// An empty list is never ready. Any id the manager does not list fails, which includes
        /// on-demand packages not yet registered. Every remaining id must be both downloaded and
        /// present in the content provider.
        /// </summary>
        protected virtual bool IsAllPackagesReady(string[] packageIds)
        {
            if (packageIds.Length == 0)
            {
                Log.Info($"No packages found");
                return false;
            }

            var allPackages = GetAllBundeIds();

            foreach (var packageId in packageIds)
            {
                if (allPackages.Contains(packageId))
                {
                    if (!RemoteAssetsManager.IsDownloaded(packageId) || !ContentProvider.Contains(packageId))
                    {
                        return false;
                    }
                }
                else
                {
                    Log.Info($"System doesn't know about package with package id {packageId}. It may be 'on demand'");
                    return false;
                }
            }

            return true;
        }
    }
}
