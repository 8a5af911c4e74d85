/*
 * Waits until every remote package at or below the Surgical importance that has an empty
 * segmentation profile has finished downloading. Packages that fail or are cancelled stop the load
 * with a step-specific exception. Packages above that importance, or tied to a segment, are not
 * waited for.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RemoteResources;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class ArenaRemoteAssetsExtender : TaskResultNodeBase
    {
        private const PackageImportance RequiredImportance = PackageImportance.Surgical;

        private readonly ExtendedRemoteAssetsProvider _assetsProvider;

        public ArenaRemoteAssetsExtender(ExtendedRemoteAssetsProvider assetsProvider)
        {
            _assetsProvider = assetsProvider;
        }

        public override async Task Execute()
        {
            // The filter is lazy and is only run when Select enumerates it. A package needs both
            // the importance limit and an empty segmentation profile, so a segmented package is
            // skipped even if its importance is low.
            var requiredPackages = _assetsProvider.GetRemotePackages()
                .Where(p => p.Importance <= RequiredImportance
                            && SegmentationProfile.Empty.Equals(p.SegmentationProfile));

            try
            {
                // WhenAll finishes only after every selected Downloading task has finished; with
                // no matching packages it finishes at once.
                await Task.WhenAll(requiredPackages.Select(p => p.Downloading));
            }
            catch (Exception e) when (e is RemoteResourceException || e is OperationCanceledException)
            {
                throw new ArenaRemoteAssetsExtenderException("Failed to download all packages.", e);
            }

            Log.Info($"All packages with importance <= {RequiredImportance} have been downloaded.");
        }
    }
}
