/*
 * Manages remote resource bundles over their lifetime and is disposable. Run starts from the full
 * bundle array together with the pending and locked ids. ProcessNewBundles and
 * ProcessNewUnlockedBundles then feed in later changes. Per-bundle calls query download state and
 * status, update, delete, download or prioritize, and cancel, and SwitchDownloadMode changes the
 * mode for all of them.
 */
using System;
using System.Collections.Generic;

namespace RemoteResources
{
    public interface IRemoteResourceManager<TBundleId, TResource> : IDisposable
            where TBundleId : System.IEquatable<TBundleId>
            where TResource : IDownloadable<TBundleId>
    {
        void Run(
            RemoteResourceBundle<TBundleId, TResource>[] bundles,
            IEnumerable<TBundleId> pendingBundleIds,
            IEnumerable<TBundleId> lockedBundleIds,
            bool preDownloadNextLocked = false,
            TBundleId nextUnlockedBundleId = default(TBundleId));

        void ProcessNewBundles(
            RemoteResourceBundle<TBundleId, TResource>[] newBundles,
            IEnumerable<TBundleId> newPendingBundleIds,
            IEnumerable<TBundleId> newLockedBundleIds);

        /// <summary>
        /// The id set here is named newLockedBundleIds, even though the method concerns unlocked
        /// bundles.
        /// </summary>
        void ProcessNewUnlockedBundles(
            IEnumerable<TBundleId> newLockedBundleIds,
            bool preDownloadNextLocked = false,
            TBundleId nextUnlockedBundleId = default(TBundleId));

        bool IsDownloaded(TBundleId bundleId);

        RemoteResourceStatus GetStatus(TBundleId bundleId, bool withSize = false);

        bool Update(TBundleId bundleId);

        void Delete(TBundleId bundleId);

        void DownloadOrPrioritize(TBundleId bundleId, bool ensureAllowedInLimitedMode);

        void SwitchDownloadMode(DownloadMode downloadMode);

        void CancelDownload(TBundleId bundleId);

        TBundleId[] GetAllBundeIds();
    }
}
