/*
 * Merges packages already on hand, taken from the provider's GetExistingPackages, into the base
 * handler's package and bundle-id lists. Tag lookups, download requests and readiness checks then
 * treat those packages like remote ones. The readiness check is looser than the base one: a
 * package counts as ready once the content provider holds it, whatever its download state.
 */
using System.Collections.Generic;
using System.Linq;
using ContentSystem;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public class RemoteAndExistingAssetsHandler : RemoteAssetsHandler, IRemoteAssetsHandler
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteAndExistingAssetsHandler");
        /// <summary>
        /// Packages reported by the provider as already existing. They are appended to the remote
        /// packages in every tag lookup and bundle-id list.
        /// </summary>
        private readonly IReadOnlyCollection<RemoteAssetsPackage> _existingPackages;

        public RemoteAndExistingAssetsHandler(ExtendedRemoteAssetsProvider remoteAssetsProvider,
            IRemoteResourceManager<string, RemoteAssetsPackage> remoteAssetsManager,
            RemoteAssetsEventAggregator remoteAssetsEventAggregator,
            IDownloadAssetsSettings downloadAssetsSettings,
            IAssetsDownloadPermissionComponent downloadPermissionComponent,
            IContentProvider contentProvider,
            IRemoteResourcesSettings resourcesSettings,
            RemoteResourceBundleRepository<string, RemoteAssetsPackage> remoteResourceBundleRepository,
            AssetsDownloadFlow assetsDownloadFlow) : base(remoteAssetsProvider, remoteAssetsManager,
            remoteAssetsEventAggregator, downloadAssetsSettings, downloadPermissionComponent, contentProvider,
            resourcesSettings, remoteResourceBundleRepository, assetsDownloadFlow)
        {
            // Fetched once during construction, so later changes in the provider are not seen by
            // this handler.
            _existingPackages = remoteAssetsProvider.GetExistingPackages();
        }

        protected override IReadOnlyCollection<RemoteAssetsPackage> GetAllPackages()
        {
            // Remote packages come first, then existing ones. Nothing is de-duplicated: a package
            // in both lists appears twice.
            return AllPackages.Concat(_existingPackages).ToArray();
        }

        protected override string[] GetAllBundeIds()
        {
            // Existing bundle ids are appended to the manager's ids. This keeps RequestResources
            // from treating them as unknown on-demand assets.
            return RemoteAssetsManager.GetAllBundeIds().Concat(_existingPackages.Select(p => p.BundleId)).ToArray();
        }

        protected override bool IsAllPackagesReady(string[] packageIds)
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
                    // Since both operands require or admit a missing content entry, the whole
                    // condition reduces to the content provider lacking the id. An id the content
                    // provider holds passes even if the manager reports it as not downloaded.
                    if (!ContentProvider.Contains(packageId)
                        && (!RemoteAssetsManager.IsDownloaded(packageId) || !ContentProvider.Contains(packageId)))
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
