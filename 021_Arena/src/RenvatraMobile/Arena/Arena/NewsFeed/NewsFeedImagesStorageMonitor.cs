/*
 * Tracks which news feed image URLs are stored and lets callers wait for one that is still
 * loading, driven by the background loader's events. Each loading URL has a TaskCompletionSource
 * in _inProgress. A successful load moves the URL to the stored set and completes its source, a
 * failure faults the source, and dropping the URL from the current list cancels it. A URL
 * announced as probably expired leaves the stored set and becomes in progress again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SM.NewsFeed.API.Contracts;
using XLog;

namespace BRITEVEX.Arena.NewsFeed
{
    public class NewsFeedImagesStorageMonitor : INewsFeedImagesStorageMonitor
    {
        public event Action<string> ImageStored = a => { };

        private readonly HashSet<string> _storedImages;
        private readonly ConcurrentDictionary<string, TaskCompletionSource<Unit>> _inProgress;
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(NewsFeedImagesStorageMonitor));

        public NewsFeedImagesStorageMonitor(INewsFeedBackgroundImagesLoader backgroundImagesLoader)
        {
            _storedImages = new HashSet<string>();
            _inProgress = new ConcurrentDictionary<string, TaskCompletionSource<Unit>>();

            backgroundImagesLoader.ActualContentUpdated += UpdateActualContent;
            backgroundImagesLoader.ImageLoaded += RegisterStoredImage;
            backgroundImagesLoader.ImageLoadingFailed += OnImageLoadingFailed;
            backgroundImagesLoader.ProbablyExpired += UnregisterExpiredImage;
        }

        public bool Contains(string url)
        {
            return _storedImages.Contains(url);
        }

        /// <summary>
        /// Returns true at once for a stored URL and false for null. Otherwise it waits on the
        /// URL's pending source and yields false if the URL was never registered or its load failed
        /// or was cancelled.
        /// </summary>
        public Task<bool> WaitImageInStorage(string url, CancellationToken stopToken)
        {
            if (url == null)
            {
                Log.Error("Url is null.");
                return Task.FromResult(false);
            }

            if (_storedImages.Contains(url))
            {
                return Task.FromResult(true);
            }

            return Task.Run(() => WaitImageInProgress(url), stopToken);
        }

        private async Task<bool> WaitImageInProgress(string url)
        {
            if (!_inProgress.TryGetValue(url, out var tcs))
            {
                Log.Error("Image loading is not in progress " + url);
                return false;
            }

            try
            {
                // Awaiting a cancelled or faulted source throws, and the catch turns that into
                // false.
                await tcs.Task.ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                return false;
            }

            return true;
        }

        private void UpdateActualContent(string[] actualList)
        {
            // URLs still pending but missing from the new list are removed and cancelled, so their
            // waiters get false instead of waiting on.
            var cancel = _inProgress.Keys.Except(actualList).ToArray();
            foreach (var url in cancel)
            {
                if (_inProgress.TryRemove(url, out var tcs))
                {
                    tcs.TrySetCanceled();
                }
            }

            // Each URL in the list that is not stored gets a pending source, ready before the
            // loader attempts it.
            foreach (var url in actualList)
            {
                if (!_storedImages.Contains(url))
                {
                    TryRegisterImageInProgress(url);
                }
            }
        }

        private void RegisterStoredImage(string url)
        {
            _storedImages.Add(url);
            if (_inProgress.TryRemove(url, out var tcs))
            {
                tcs.TrySetResult(Unit.Nothing);
            }

            Log.Info("Image registered as stored. " + url);
            ImageStored(url);
        }

        private void OnImageLoadingFailed(string url, Exception exception)
        {
            if (_inProgress.TryRemove(url, out var tcs))
            {
                tcs.TrySetException(exception);
            }

            Log.Warn("Image loading failed. " + url);
        }

        private void UnregisterExpiredImage(string url)
        {
            _storedImages.Remove(url);
            TryRegisterImageInProgress(url);
            Log.Info("Image unregistered as stored. " + url);
        }

        /// <summary>
        /// An existing source is kept so callers already waiting on it stay attached.
        /// RunContinuationsAsynchronously keeps waiter continuations from running inline inside the
        /// loader's event handler.
        /// </summary>
        private void TryRegisterImageInProgress(string url)
        {
            if (!_inProgress.ContainsKey(url))
            {
                _inProgress.TryAdd(url, new TaskCompletionSource<Unit>(TaskCreationOptions.RunContinuationsAsynchronously));
            }
        }
    }
}
