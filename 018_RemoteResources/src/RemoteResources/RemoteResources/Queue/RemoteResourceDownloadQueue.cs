/*
 * Holds bundle ids waiting to download and feeds them one at a time to a RemoteResourceDownloader
 * from a TaskRepeater loop that runs DownloadResources. Callers add ids with Enqueue or
 * EnqueueNonPriority, and each call wakes the loop. The loop dequeues an item, checks it against
 * the current DownloadMode, downloads it and raises events for start, success, cancel or failure.
 * In Limited mode only allow-listed ids may proceed; the others are parked in the delayed list or
 * canceled, depending on RemoteResourcesConfig, and SwitchDownloadMode moves parked items back
 * into the queue. A ProgressReporter is kept in step with each item's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

namespace RemoteResources
{
    public partial class RemoteResourceDownloadQueue<TBundleId, TResource>: IDisposable
		where TBundleId: IEquatable<TBundleId>
        where TResource: RemoteResource<TBundleId>, IDownloadable<TBundleId>, ICanClone<TResource>
    {
        /// <summary>
        /// Each event starts with an empty delegate, so raising it needs no null check even with no
        /// subscribers.
        /// </summary>
        public event Action<TBundleId> DownloadStarting = delegate {};
        public event Action<TBundleId> Downloaded = delegate {};
        public event Action<TBundleId> DownloadCanceled = delegate {};
        public event Action<TBundleId> RestrictedModeEntered = delegate {};
        public event Action<TBundleId, RemoteResourceException> DownloadFailed = delegate {};

        /// <summary>
        /// Starts as Unlimited and is changed only by SwitchDownloadMode.
        /// </summary>
        private DownloadMode _downloadMode = DownloadMode.Unlimited;

        private readonly RemoteResourceDownloader<TBundleId, TResource> _downloader;
        private readonly ProgressReporter<TBundleId> _progressReporter;
        private readonly IRemoteResourceLogger _logger;
        private readonly TaskRepeater _taskRepeater;
        /// <summary>
        /// Token source of the error backoff wait in progress, or null when none; CancelDelay uses
        /// it to end the wait early.
        /// </summary>
        private CancellationTokenSource _delayCts;

        private readonly PriorityQueue<Prioritizable<TBundleId>> _downloadQueue;
        /// <summary>
        /// Items held back because the mode did not allow them; mode switches move them back into
        /// _downloadQueue.
        /// </summary>
        private readonly List<Prioritizable<TBundleId>> _delayedItems;
        /// <summary>
        /// Ids allowed to download in Limited mode; an id is dropped once its download succeeds, so
        /// each allowance covers one download.
        /// </summary>
        private readonly List<TBundleId> _allowedInLimitedModeBundleIds;
        /// <summary>
        /// Counters that hand out priorities: _maxPriority only grows and _minPriority only
        /// shrinks.
        /// </summary>
        private int _maxPriority;
        private int _minPriority;

        public RemoteResourceDownloadQueue(RemoteResourceDownloader<TBundleId, TResource> downloader, ProgressReporter<TBundleId> progressReporter, ThreadWithContext threadWithContext, IRemoteResourceLogger logger)
        {
            _downloader = downloader;
            _progressReporter = progressReporter;
            _logger = logger;
            // The repeater runs DownloadResources over and over while awake; Sleep and WakeUp
            // pause and resume it.
            _taskRepeater = new TaskRepeater(DownloadResources, threadWithContext);

            // Items are ordered by their numeric Priority alone.
            _downloadQueue = new PriorityQueue<Prioritizable<TBundleId>>((a, b) => a.Priority.CompareTo(b.Priority));
            _delayedItems = new List<Prioritizable<TBundleId>>();
            _allowedInLimitedModeBundleIds = new List<TBundleId>();
        }

        public void Dispose()
        {
            // Stops the loop and the current download, ends any backoff wait, and only then
            // disposes the repeater.
            Stop();
            CancelDelay();
            _taskRepeater.Dispose();
        }

        public IEnumerable<TBundleId> Items
        {
            // Deferred projection: the queue is read when the result is enumerated, not when the
            // property is read.
            get { return _downloadQueue.Select(i => i.Id); }
        }

        public DownloadMode DownloadMode
        {
            get { return _downloadMode; }
        }

        public bool IsDelayed(TBundleId bundleId)
        {
            return _delayedItems.Any(i => i.Id.Equals(bundleId));
        }

        public bool IsDownloading(TBundleId bundleId)
        {
            return _downloader.IsActiveDownload(bundleId);
        }

        public bool IsInQueue(TBundleId bundleId)
        {
            return _downloadQueue.Any(i => i.Id.Equals(bundleId));
        }

        void Start()
        {
			// Waking with nothing queued would only send the loop straight back to sleep.
			if (_downloadQueue.Count > 0) {
				_taskRepeater.WakeUp();
			}
        }

        void Stop()
        {
            _taskRepeater.Sleep();
            _downloader.Cancel();
        }

        public void Enqueue(TBundleId bundleId)
        {
	        // Each Enqueue gets a larger value than every earlier Enqueue, e.g. three calls get 0,
	        // 1 and 2.
	        var item = new Prioritizable<TBundleId> { Id = bundleId, Priority = _maxPriority++ };

            // There is no mode check here; DownloadResources checks the mode when the item is
            // dequeued.
            _downloadQueue.Enqueue(item);

            _progressReporter.SetState(bundleId, ProgressState.Progress);

			// If another bundle is downloading, it is canceled so the loop can move on;
			// DownloadResources decides from its result what happens to the interrupted item.
			if (!_downloader.IsActiveDownload(bundleId)) {
				_downloader.Cancel();
			}

            Start();
        }

        public void EnqueueNonPriority(TBundleId bundleId)
        {
	        // Values count down, e.g. two calls get 0 and -1, which is below every Enqueue value
	        // except the first 0.
	        var item = new Prioritizable<TBundleId> { Id = bundleId, Priority = _minPriority-- };

            // In Limited or Restricted mode only allow-listed ids are queued; the rest are parked
            // or canceled.
            if (_downloadMode == DownloadMode.Unlimited || _allowedInLimitedModeBundleIds.Contains(bundleId))
            {
                _downloadQueue.Enqueue(item);
                _progressReporter.SetState(bundleId, ProgressState.Progress);
            }
            else
            {
                DelayOrCancel(item);
            }

            // Called on both paths; Start only wakes the loop if something is queued.
            Start();
        }

        public bool PrioritizeInQueue(TBundleId bundleId)
        {
            // A bundle that is already downloading needs no reordering and counts as prioritized.
            if (_downloader.IsActiveDownload(bundleId))
            {
                return true;
            }

            // Removing the item and re-adding it through Enqueue gives it a fresh priority above
            // all earlier Enqueue values, and also cancels whatever is downloading now.
            var fromQueue = _downloadQueue.Remove(g => g.Id.Equals(bundleId));

            if (fromQueue != null)
            {
                Enqueue(fromQueue.Id);
                return true;
            }

            // False means the id is neither downloading nor queued.
            return false;
        }

        public bool PioritizeDelayed(TBundleId bundleId)
        {
            var delayed = _delayedItems.Find(i => i.Id.Equals(bundleId));

            if (delayed != null)
            {
                // If the mode still forbids it, the item stays delayed, but the method still
                // returns true because it was found.
                if (CanDownloadInCurrentMode(bundleId))
                {
                    _delayedItems.Remove(delayed);
                    Enqueue(bundleId);
                }

                return true;
            }

            return false;
        }

        public bool CanDownloadInCurrentMode(TBundleId bundleId)
        {
            // Only Limited mode consults the allow-list; Restricted returns true here and is
            // handled by CheckRestrictedModeOrSleeping instead.
            return _downloadMode != DownloadMode.Limited || _allowedInLimitedModeBundleIds.Contains(bundleId);
        }

        public void EnsureAllowedInLimitedMode(TBundleId bundleId)
        {
            if (!_allowedInLimitedModeBundleIds.Contains(bundleId))
            {
                _allowedInLimitedModeBundleIds.Add(bundleId);
            }
        }

        public void SwitchDownloadMode(DownloadMode downloadMode)
        {
            // Switching to the current mode does nothing, not even cancel the backoff wait.
            if (_downloadMode == downloadMode)
            {
                return;
            }

            var currentDownloadMode = _downloadMode;
            _downloadMode = downloadMode;

            if (downloadMode == DownloadMode.Unlimited)
            {
                OnSwitchedToUnlimitedMode();
            }
            else if (downloadMode == DownloadMode.Limited)
            {
                // A switch to Limited is handled differently depending on whether it comes from
                // Restricted or from Unlimited.
                if (currentDownloadMode == DownloadMode.Restricted)
                {
                    OnSwitchedFromRestrictedToLimitedMode();
                }
                else if (currentDownloadMode == DownloadMode.Unlimited)
                {
                    OnSwitchedFromUnlimitedToLimitedMode();
                }
            }
            else if (downloadMode == DownloadMode.Restricted)
            {
                OnSwitchedToRestrictedMode();
            }

            // Ends any 15-second error wait so the loop reacts to the new mode at once.
            CancelDelay();
        }

        /// <summary>
        /// One pass of the repeater loop: it handles at most one item and returns, and the repeater
        /// calls it again while awake.
        /// </summary>
        private async Task DownloadResources()
        {
            if (CheckRestrictedModeOrSleeping())
            {
                return;
            }

            Prioritizable<TBundleId> item;

            // When the queue is empty, the loop sleeps until Start wakes it.
            if (!_downloadQueue.TryDequeue(out item))
            {
				_taskRepeater.Sleep();

                return;
            }

            // The mode may have changed since the item was queued; a forbidden item is parked or
            // canceled instead of downloaded.
            if (!CanDownloadInCurrentMode(item.Id))
            {
                DelayOrCancel(item);
                return;
            }

            DownloadStarting(item.Id);

            var result = await _downloader.Download(item.Id);
            // True only if the id was in _canceledBundleIds; removing it here keeps the mark from
            // carrying over to a later download of the same id.
            var canceled = _canceledBundleIds.Remove(item.Id);

            if (result.IsSuccess)
            {
                // A successful download uses up the Limited-mode allowance.
                _allowedInLimitedModeBundleIds.Remove(item.Id);
                _progressReporter.SetState(item.Id, ProgressState.Done);
                Downloaded(item.Id);
            }
            else if (canceled)
            {
                // A canceled item is not requeued and skips the error handling below.
                DownloadCanceled(item.Id);
                return;
            }
            else
            {
                // Any other failure puts the item back with its original priority for another try.
                _downloadQueue.Enqueue(item);
            }

            // Checked again because the mode or the repeater state may have changed during the
            // download.
            if (CheckRestrictedModeOrSleeping())
            {
                return;
            }

            if (_downloadMode != DownloadMode.Restricted && result.Error != null)
            {
                // Instead of retrying, the requeued item is dropped and the outcome is reported
                // once.
                if (RemoteResourcesConfig.FailDownloadOnError)
                {
                    _downloadQueue.Remove(item);

                    if (result.IsCanceled)
                    {
                        DownloadCanceled(item.Id);
                        return;
                    }

                    // Errors that are not a RemoteResourceException are wrapped, so subscribers
                    // always receive that type.
                    var exception = result.Error as RemoteResourceException ?? new RemoteResourceException("Download failed", result.Error);
                    DownloadFailed(item.Id, exception);
                    return;
                }

                // Otherwise the loop waits 15 seconds before the next pass; SwitchDownloadMode or
                // Dispose can cut this short.
                await SafeDelay(15000); //wait a while in case of errors, so it's not spamming too much
            }
        }

        void OnSwitchedFromRestrictedToLimitedMode()
        {
            // Only delayed items on the allow-list move back; the others stay delayed.
            var delayedToEnqueue = _delayedItems.Where(i => _allowedInLimitedModeBundleIds.Contains(i.Id)).ToList();

            if (delayedToEnqueue.Count == 0)
            {
                return;
            }

            foreach (var item in delayedToEnqueue)
            {
                _delayedItems.Remove(item);
                _downloadQueue.Enqueue(item);
            }

            // Progress is set in one batch for all moved items.
            _progressReporter.SetState(delayedToEnqueue.Select(i => i.Id), ProgressState.Progress);

            Start();
        }

        void OnSwitchedToUnlimitedMode()
        {
            // The list is copied and then cleared, so every delayed item returns to the queue with
            // its old priority.
            var itemsToEnqueue = _delayedItems.ToArray();
            _delayedItems.Clear();

            if (itemsToEnqueue.Length == 0)
            {
                return;
            }

            foreach (var item in itemsToEnqueue)
            {
                _downloadQueue.Enqueue(item);
            }

            _progressReporter.SetState(itemsToEnqueue.Select(i => i.Id), ProgressState.Progress);

            Start();
        }

        void DelayOrCancel(Prioritizable<TBundleId> item)
        {
            // The config chooses between dropping the item with a cancel event and parking it as
            // Delayed until the mode allows it.
            if (RemoteResourcesConfig.CancelDownloadsInLimitedMode)
            {
                DownloadCanceled(item.Id);
            }
            else
            {
                _delayedItems.Add(item);
                _progressReporter.SetState(item.Id, ProgressState.Delayed);
            }
        }

        bool CheckRestrictedModeOrSleeping()
        {
            // A sleeping repeater is treated like Restricted mode: the restricted handler runs and
            // the loop is put to sleep, and true tells the caller to end this pass.
            if (_downloadMode == DownloadMode.Restricted || _taskRepeater.IsSleeping)
            {
                OnSwitchedToRestrictedMode();
                _taskRepeater.Sleep();
                return true;
            }

            return false;
        }

        async Task SafeDelay(int millisecondDelay)
        {
            try
            {
                _delayCts = new CancellationTokenSource();
                // Cancellation by CancelDelay is swallowed, so the wait just ends early and the
                // pass finishes normally.
                await Task.Delay(millisecondDelay, _delayCts.Token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Cleared on every exit so CancelDelay never cancels a finished wait.
                _delayCts = null;
            }
        }

        void CancelDelay()
        {
            // Null means no wait is running, so there is nothing to cancel.
            if (_delayCts != null)
            {
                _delayCts.Cancel();
                _delayCts = null;
            }
        }
    }
}
