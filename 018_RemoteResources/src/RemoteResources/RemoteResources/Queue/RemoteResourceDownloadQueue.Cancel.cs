/*
 * Cancels a bundle by removing it from the pending queue and from the delayed list. If the bundle
 * is downloading now, its id goes into _canceledBundleIds and the downloader is cancelled.
 * Otherwise DownloadCanceled is called, but only if the bundle was found in one of the two lists.
 */
using System.Collections.Generic;

namespace RemoteResources
{
    public partial class RemoteResourceDownloadQueue<TBundleId, TResource>
    {
        private readonly HashSet<TBundleId> _canceledBundleIds = new HashSet<TBundleId>();

        public void Cancel(TBundleId bundleId)
        {
            var found = _downloadQueue.Remove(i => i.Id.Equals(bundleId)) != null;
            found |= _delayedItems.RemoveAll(i => i.Id.Equals(bundleId)) > 0;

            if (_downloader.IsActiveDownload(bundleId))
            {
                _canceledBundleIds.Add(bundleId);
                _downloader.Cancel();
                return;
            }

            if (found)
            {
                DownloadCanceled(bundleId);
            }
        }
    }
}
