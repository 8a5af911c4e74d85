/*
 * Reacts to changes in download mode. Limited mode takes each queued bundle that is not in the
 * allowed set out of the queue, hands it to DelayOrCancel, and cancels the active download if its
 * bundle is not allowed. Restricted mode cancels the active download, moves every queued item to
 * the delayed list, calls RestrictedModeEntered for each one, and marks all of them Delayed in one
 * batch.
 */
using System.Linq;

namespace RemoteResources
{
    public partial class RemoteResourceDownloadQueue<TBundleId, TResource>
    {
        void OnSwitchedFromUnlimitedToLimitedMode()
        {
            // ToList takes a snapshot, so items can be removed from the queue inside the loop.
            foreach (var item in _downloadQueue.Where(i => !_allowedInLimitedModeBundleIds.Contains(i.Id)).ToList())
            {
                _downloadQueue.Remove(item);
                DelayOrCancel(item);
            }

            var active = _downloader.ActiveDownload;
            if (active != null && !_allowedInLimitedModeBundleIds.Contains(active.Id))
            {
                _downloader.Cancel();
            }
        }

        void OnSwitchedToRestrictedMode()
        {
            _downloader.Cancel();

            var items = _downloadQueue.ToList();
            foreach (var item in items)
            {
                _downloadQueue.Remove(item);
                _delayedItems.Add(item);
                RestrictedModeEntered(item.Id);
            }

            if (items.Count > 0)
            {
                _progressReporter.SetState(items.Select(i => i.Id), ProgressState.Delayed);
            }
        }
    }
}
