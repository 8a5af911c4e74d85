/*
 * Contracts for requesting, awaiting, checking and sizing remote asset packages by string tag,
 * plus an older interface that hands out per-tag subscription objects.
 */
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using System.Threading.Tasks;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public interface IRemoteAssetsHandler
    {
        Task<bool> Wait(string tag);
        void RequestResources(string tag);
        /// <summary>
        /// Overload that takes an explicit forceReload flag; the one-argument form leaves that
        /// choice to the implementation.
        /// </summary>
        void RequestResources(string tag, bool forceReload);
        bool IsAssetsAvailable(string tag);

        int DefaultDownloadTimeout { get; }
        int AssetsTotalSize { get; }
        int GetSizeByTag(string tag);
        /// <summary>
        /// Sizes are grouped by PackageImportance, whose values run from Embedded (0) to Surgical
        /// (5).
        /// </summary>
        int GetSizeByImportance(PackageImportance importance);
        Task<int> GetDownloadedSizeAsync();
    }

    [System.Obsolete("Use IRemoteAssetsHandler instead. Functionality with IAssetTagEvent is deprecated")]
    public interface IRemoteAssetsTagHandler
    {
        /// <summary>
        /// Returns an IAssetTagEvent for subscribing callbacks to a single tag.
        /// </summary>
        IAssetTagEvent WithTag(string tag);
    }
}
