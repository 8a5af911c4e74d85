using System.Collections.Generic;

namespace RemoteResources
{
    public partial class RemoteResourceDownloadQueue<TBundleId, TResource>
    {
        private readonly HashSet<TBundleId> _canceledBundleIds = new HashSet<TBundleId>();

        /// <summary>Cancels one bundle: it leaves the queue and the delayed items, and its running download stops.
        /// DownloadCanceled tells the manager it is pending again (for a running download, once the download returns).</summary>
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
