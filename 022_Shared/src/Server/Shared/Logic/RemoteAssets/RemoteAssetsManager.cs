/*
 * Drives the download of remote asset packages on top of the generic remote resource manager,
 * adding per-package retry counting, analytics events and content initialization after a download.
 * Run seeds a retry counter for each bundle and must be called before the queueing and failure
 * paths, which read and write that dictionary. ProcessNewBundles filters incoming bundles and
 * hands the rest to the download queue. The queue's starting event creates a per-bundle folder.
 * The overridden callbacks then initialize a finished package, report a cancel, or choose between
 * re-enqueueing and raising a failure event. Package details for events come from the settings
 * lookup, with empty strings when no entry is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Network;
using RemoteResources;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class RemoteAssetsManager : RemoteResourceManager<string, RemoteAssetsPackage>
    {
        /// <summary>
        /// Limit on retries before a package is reported as failed; the counter is compared with
        /// &lt;, so a connected package gets its first download plus three re-enqueued tries.
        /// </summary>
        private const int MaxAttempts = 3;
        private readonly RemoteAssetsContentInitializer _initializer;
        private readonly RemoteResourceDownloadQueue<string, RemoteAssetsPackage> _downloadQueue;
        private readonly RemoteAssetsStorage _storage;
        private readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _settings;
        private readonly ExtendedRemoteAssetsProvider _provider;
        private readonly INetworkStatusMonitor _networkStatusMonitor;
        private readonly RenvatraAnalytics _analytics;
        private readonly RemoteAssetsEventAggregator _eventAggregator;
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RemoteAssetsManager));

        /// <summary>
        /// Retry count per package name, rebuilt by Run and reset to zero whenever
        /// AddBundlesToDownloadQueue queues a package; the failure handler indexes it directly, so
        /// the key must already be present.
        /// </summary>
        private Dictionary<string, uint> _attempts;

        public RemoteAssetsManager(
            RemoteResourceManagerSettings remoteResourceManagerSettings,
            RemoteAssetsBundleInitializer remoteResourceBundleInitializer,
            RemoteAssetsContentInitializer remoteAssetsContentInitializer,
            IRemoteResourceBundleUpdater<string, RemoteAssetsPackage> remoteResourceBundleUpdater,
            RemoteResourceBundleRepository<string, RemoteAssetsPackage> remoteResourceBundleRepository,
            RemoteResourceDownloadQueue<string, RemoteAssetsPackage> remoteResourceDownloadQueue,
            IRemoteResourceSettings<string, RemoteAssetsPackage> remoteResourceSettings,
            RemoteAssetsStorage remoteResourceStorage,
            ProgressReporter<string> progressReporter,
            RemoteAssetsEventAggregator eventAggregator,
            INetworkStatusMonitor networkStatusMonitor,
            ExtendedRemoteAssetsProvider provider,
            RenvatraAnalytics analytics
        ) : base(
            remoteResourceManagerSettings,
            remoteResourceBundleInitializer,
            remoteResourceBundleUpdater,
            remoteResourceBundleRepository,
            remoteResourceDownloadQueue,
            remoteResourceSettings,
            remoteResourceStorage,
            progressReporter
        )
        {
            _initializer = remoteAssetsContentInitializer;
            _downloadQueue = remoteResourceDownloadQueue;
            _settings = remoteResourceSettings;
            _storage = remoteResourceStorage;
            _networkStatusMonitor = networkStatusMonitor;
            _provider = provider;
            _analytics = analytics;
            _eventAggregator = eventAggregator;
            // Subscribed here and removed in Dispose, so the manager keeps receiving queue events
            // until it is disposed.
            _downloadQueue.DownloadStarting += OnRemoteResourceDownloadStarting;
        }

        public override void Dispose()
        {
            _downloadQueue.DownloadStarting -= OnRemoteResourceDownloadStarting;
            base.Dispose();
        }

        /// <summary>
        /// Runs as each download begins and creates the bundle's own subdirectory under the storage
        /// root. A failure is sent to analytics with whatever version and url the settings hold,
        /// and the exception does not propagate back to the queue.
        /// </summary>
        private void OnRemoteResourceDownloadStarting(string bundleId)
        {
            try
            {
                _storage.Directory.Subdirectory(bundleId).Create();
            }
            catch (Exception ex)
            {
                var packageInfo = _settings.Get(bundleId).FirstOrDefault();

                var version = packageInfo?.Version ?? string.Empty;
                var url = packageInfo?.Url ?? string.Empty;
                var path = _storage.Directory.Path;
                _analytics.LogEvent(_analytics.CreateEventBuilder(AppSizeReduceEvents.AssetsStartDownloadError(bundleId, version, url, path, ex)).Build());
            }
        }

        public override void Run(RemoteResourceBundle<string, RemoteAssetsPackage>[] bundles, IEnumerable<string> pendingBundleIds, IEnumerable<string> lockedBundleIds, bool preDownloadNextLocked = false, string nextUnlockedBundleId = null)
        {
            // Every bundle starts at zero attempts, and this is set before base.Run. Duplicate
            // bundle ids make ToDictionary throw.
            _attempts = bundles.ToDictionary(b => b.Id, _ => (uint)0);

            base.Run(bundles, pendingBundleIds, lockedBundleIds, preDownloadNextLocked, nextUnlockedBundleId);
        }

        public override void ProcessNewBundles(RemoteResourceBundle<string, RemoteAssetsPackage>[] newBundles, IEnumerable<string> newPendingBundleIds, IEnumerable<string> newLockedBundleIds)
        {
            try
            {
                // The base class processes the bundles first. Afterwards only bundles with at
                // least one resource, whose first resource is not an extended package, are queued
                // here.
                base.ProcessNewBundles(newBundles, newPendingBundleIds, newLockedBundleIds);

                var resourceBundles = new List<RemoteResourceBundle<string, RemoteAssetsPackage>>();
                foreach (var newBundle in newBundles)
                {
                    //Skip bundles without resources 
                    if (newBundle.Resources.Count == 0)
                        continue;
                    //Check for extended package
                    if (_provider.IsExtendedPackage(newBundle.Resources.First().BundleId))
                        continue;
                    //Adding this bundle into download queue
                    resourceBundles.Add(newBundle);
                }

                AddBundlesToDownloadQueue(resourceBundles.ToArray());
            }
            catch (Exception e)
            {
                // Any failure in processing or queueing is logged and reported rather than
                // rethrown. The event describes the first resource of the first new bundle, and an
                // attached debugger is stopped for inspection.
                Log.Error($"Failed to {nameof(ProcessNewBundles)} for assets", e);
                var packageInfo = newBundles.First().Resources.First();
                _analytics.LogEvent(_analytics.CreateEventBuilder(AppSizeReduceEvents.PackageProcessNewBundlesErrorEvent(packageInfo.BundleId, packageInfo.Version, packageInfo.Url, e)).ApplyFunnel("loading").ApplyTimer("loading").Build());

                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
            }
        }

        protected override void OnRemoteResourceDownloadFailed(string bundleId, RemoteResourceException error)
        {
            // Resolves the stored package so events carry its name, version and url. With no
            // stored entry, the id itself is used as the name and the other two are empty.
            var packages = _settings.Get(bundleId);
            var package = packages.FirstOrDefault();
            var packageName = package?.BundleId ?? bundleId;
            var wersion = package?.Version ?? string.Empty;
            var url = package?.Url ?? string.Empty;

            // The base handler receives the resolved package name, not the raw bundleId.
            base.OnRemoteResourceDownloadFailed(packageName, error);

            //Skip calling for missing
            if (error is RemoteResourceMissingException)
            {
                // A missing package is only reported; no retry and no failure event follow.
                _analytics.LogEvent(_analytics.CreateEventBuilder(ES.PackageMissingEvent(packageName, wersion, url)).ApplyFunnel("loading").ApplyTimer("loading").Build());
                return;
            }

            //In case of extended package invalidation or anything wrong let it be so.
            if (_provider.IsExtendedPackage(bundleId))
                return;

            //If package is invalid reload it
            if (error is RemoteResourceInvalidException)
            {
                // Reached only for packages that are not extended, since extended ones return
                // above after any non-missing failure. An invalid package gets its version updated
                // by the provider, and the list is written back to settings before the retry
                // below.
                _provider.UpdateVersion(package);

                _settings.Set(packageName, packages);
            }

            //Try again
            if (_attempts[packageName] < MaxAttempts)
            {
                //Skip queueing, because downloader will retry download it
                if (_downloadQueue.IsInQueue(packageName))
                    return;

                // If the queue already holds the package, nothing more is done. Only a failure
                // while connected consumes an attempt, so offline failures keep re-enqueueing
                // without nearing the limit. For example, connected failures see counts 0, 1 and
                // 2, which rise to 1, 2 and 3; the fourth sees 3, which is not below 3, and falls
                // through.
                if (_networkStatusMonitor.Status.IsConnected)
                {
                    ++_attempts[packageName];
                    _analytics.LogEvent(_analytics.CreateEventBuilder(AppSizeReduceEvents.PackageDownloadAttemptEvent(packageName, wersion, url, _attempts[packageName])).ApplyFunnel("loading").ApplyTimer("loading").Build());
                }

                _downloadQueue.EnqueueNonPriority(packageName);

                return;
            }

            // Once attempts are exhausted, the error is reported and subscribers are notified
            // through the failed event, which carries the original bundleId.
            _analytics.LogEvent(_analytics.CreateEventBuilder(AppSizeReduceEvents.PackageErrorEvent(packageName, wersion, url, error)).ApplyFunnel("loading").ApplyTimer("loading").Build());
            _eventAggregator.RemoteAssetsPackageFailed.Raise(bundleId);
        }

        protected override void OnRemoteResourceDownloadCanceled(string bundleId)
        {
            base.OnRemoteResourceDownloadCanceled(bundleId);
            _eventAggregator.RemoteAssetsPackageCanceled.Raise(bundleId);
        }

        protected override void OnRemoteResourceDownloaded(string bundleId)
        {
            // Logs the download, lets the base class record completion, then initializes the
            // package content. The package passed to Initialize is null when settings have no
            // entry for the id.
            var packages = _settings.Get(bundleId);
            var package = packages.FirstOrDefault();
            var packageName = package?.BundleId ?? bundleId;
            var wersion = package?.Version ?? string.Empty;
            var url = package?.Url ?? string.Empty;

            _analytics.LogEvent(_analytics.CreateEventBuilder(ES.PackageDownloadedEvent(packageName, wersion, url)).ApplyFunnel("loading").ApplyTimer("loading").Build());
            base.OnRemoteResourceDownloaded(bundleId);
            _initializer.Initialize(package);
        }

        private void AddBundlesToDownloadQueue(RemoteResourceBundle<string, RemoteAssetsPackage>[] bundles)
        {
            // Each bundle is represented by its first resource only, so callers must pass bundles
            // with at least one resource, as ProcessNewBundles ensures.
            var resources = bundles.Select(b => b.Resources.First());
            foreach (var resource in resources)
            {
                var packageName = resource.BundleId;
                // Queueing resets the retry count to zero, and adds the key if the package was not
                // among the bundles given to Run.
                _attempts[packageName] = 0;

                //EnsureAllowedInLimitedMode can change queue state, but then we still need to go through enqueue process
                _downloadQueue.EnsureAllowedInLimitedMode(packageName);
                // Packages the base class does not treat as pending are skipped, with no pending
                // event and no enqueue.
                if (!IsPending(packageName))
                    continue;

                var version = resource.Version;
                var url = resource.Url;
                _analytics.LogEvent(_analytics.CreateEventBuilder(ES.PackagePendingEvent(packageName, version, url)).ApplyFunnel("loading").ApplyTimer("loading").Build());

                _downloadQueue.EnqueueNonPriority(packageName);
            }
        }
    }
}
