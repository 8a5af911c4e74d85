/*
 * Turns tag readiness into one-shot AssetsAvailable events. The handler keeps one AssetsTag per
 * requested tag. It raises that tag's event when the tag is already available, or later, when a
 * package-initialized event for one of the tag's packages finds IRemoteAssetsHandler reporting the
 * tag available. A tag whose event was raised during the later check is removed, so the next
 * WithTag creates a fresh AssetsTag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    [Obsolete("Use IRemoteAssetsHandler instead. Functionality with IAssetTagEvent is deprecated")]
    public class RemoteAssetsTagHandler : IRemoteAssetsTagHandler, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteAssetsTagHandler");
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly RemoteAssetsEventAggregator _remoteAssetsEventAggregator;
        private readonly IDownloadAssetsSettings _downloadAssetsSettings;
        /// <summary>
        /// Tags still awaiting availability, keyed by tag. An entry raised immediately in WithTag
        /// stays here.
        /// </summary>
        private readonly ConcurrentDictionary<string, AssetsTag> _activeEventHandlers;
        private readonly IReadOnlyCollection<RemoteAssetsPackage> _allPackages;

        public RemoteAssetsTagHandler(IRemoteAssetsHandler assetsHandler,
            ExtendedRemoteAssetsProvider remoteAssetsProvider,
            RemoteAssetsEventAggregator remoteAssetsEventAggregator,
            IDownloadAssetsSettings downloadAssetsSettings)
        {
            _assetsHandler = assetsHandler;
            _remoteAssetsEventAggregator = remoteAssetsEventAggregator;
            _downloadAssetsSettings = downloadAssetsSettings;
            _allPackages = remoteAssetsProvider.GetRemotePackages();
            _activeEventHandlers = new ConcurrentDictionary<string, AssetsTag>();
            _remoteAssetsEventAggregator.RemoteAssetsPackageInitialized.SubscribeWithReplay(CheckActiveSubscriptions);
        }

        /// <summary>
        /// Returns the same AssetsTag for repeated calls until the entry is removed. Availability
        /// is checked only when the entry is first created.
        /// </summary>
        public IAssetTagEvent WithTag(string tag)
        {
            if (!_activeEventHandlers.ContainsKey(tag))
            {
                _activeEventHandlers.TryAdd(tag, new AssetsTag(tag));
                if (_assetsHandler.IsAssetsAvailable(tag))
                    _activeEventHandlers[tag].AssetsAvailable.Raise();
            }

            return _activeEventHandlers[tag];
        }

        public void Dispose()
        {
            _activeEventHandlers.Clear();
            _remoteAssetsEventAggregator.RemoteAssetsPackageInitialized.Unsubscribe(CheckActiveSubscriptions);
        }

        /// <summary>
        /// Iterates over a snapshot so entries can be removed during the loop. Only tags containing
        /// the initialized package are re-checked, and readiness is taken from the wrapped handler.
        /// </summary>
        private void CheckActiveSubscriptions(string packageId)
        {
            foreach (var task in _activeEventHandlers.ToArray())
            {
                var packageIds = GetResourceIdsByTag(task.Key);
                if (packageIds.Contains(packageId) && _assetsHandler.IsAssetsAvailable(task.Key))
                {
                    task.Value.AssetsAvailable.Raise();
                    _activeEventHandlers.TryRemove(task.Key, out _);
                }
            }
        }

        /// <summary>
        /// Looks only at remote packages from the provider, so packages a handler adds as existing
        /// never match a tag here.
        /// </summary>
        private string[] GetResourceIdsByTag(string tag)
        {
            var packageIds = _allPackages.Where(item => item.Tags.Contains(tag))
                .Select(item => item.BundleId).ToArray();
            
            if (packageIds.Length == 0 && _downloadAssetsSettings.DownloadFromServer)
            {
                Log.Error($"No packages found for tag {tag}. Probably there are no assets configured with this tag");
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
            }

            return packageIds;
        }
    }
}
