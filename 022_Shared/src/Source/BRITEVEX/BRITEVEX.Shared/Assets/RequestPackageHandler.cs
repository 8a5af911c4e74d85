/*
 * Turns the events that follow a package request into one Task<bool> for a single package id. The
 * constructor subscribes to the initialized event and to the download queue's cancel and fail
 * events. The first event carrying the expected id completes Result and cancels the token, which
 * makes later events no-ops and ends the initialized subscription. Dispose must be called to
 * detach from the queue; disposing before any matching event leaves Result incomplete.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Ext;
using RemoteResources;
using BRITEVEX.Shared.Assets.Model;

namespace BRITEVEX.Shared.Assets
{
    internal class RequestPackageHandler : IDisposable
    {
        readonly TaskCompletionSource<bool> _completionSource;
        readonly CancellationTokenSource _cancellationSource;
        readonly string _expectedPackageId;
        readonly RemoteResourceDownloadQueue<string, RemoteAssetsPackage> _downloadQueue;

        public RequestPackageHandler(
            string packageId,
            RemoteResourceDownloadQueue<string, RemoteAssetsPackage> downloadQueue,
            RemoteAssetsEventAggregator eventAggregator)
        {
            _expectedPackageId = packageId;
            _downloadQueue = downloadQueue;

            _completionSource = new TaskCompletionSource<bool>();
            _cancellationSource = new CancellationTokenSource();

            // This subscription ends when the token is cancelled, so both completion and Dispose
            // stop it.
            eventAggregator.RemoteAssetsPackageInitialized.Subscribe(OnRemoteAssetsInitialized,
                _cancellationSource.Token);

            // acts like subscription to event, subscribing occurs in constructor
            _downloadQueue.DownloadCanceled += OnCancelled;
            _downloadQueue.DownloadFailed += OnFailed;
        }

        /// <summary>
        /// Result only ever completes with true; cancellation and failure surface as exceptions
        /// when awaited.
        /// </summary>
        public Task<bool> Result
        {
            get { return _completionSource.Task; }
        }

        public void Dispose()
        {
            _cancellationSource.Cancel();

            // acts like unsubscription from event
            _downloadQueue.DownloadCanceled -= OnCancelled;
            _downloadQueue.DownloadFailed -= OnFailed;
        }

        void OnRemoteAssetsInitialized(string packageId)
        {
            if (_cancellationSource.IsCancellationRequested)
                return;

            if (_expectedPackageId == packageId)
            {
                // cancels observing
                _cancellationSource.Cancel();
                _completionSource.TrySetResult(true);
            }
        }

        void OnCancelled(string packageId)
        {
            if (_cancellationSource.IsCancellationRequested)
                return;

            // A queue cancellation for this package faults the task with
            // OperationCanceledException rather than returning false.
            if (_expectedPackageId == packageId)
            {
                // cancels observing
                _cancellationSource.Cancel();
                // breaks task
                _completionSource.TrySetException(new OperationCanceledException());
            }
        }

        void OnFailed(string packageId, RemoteResourceException ex)
        {
            if (_cancellationSource.IsCancellationRequested)
                return;

            // The queue's exception is passed on unchanged, so callers see its original type.
            if (_expectedPackageId == packageId)
            {
                _cancellationSource.Cancel();
                _completionSource.TrySetException(ex);
            }
        }
    }
}
