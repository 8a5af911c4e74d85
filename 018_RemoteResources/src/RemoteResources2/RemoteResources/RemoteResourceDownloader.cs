/*
 * Downloads the pending resources of one bundle at a time, tracking the running download as a
 * cancellable job. Download looks up the bundle and stores a new Job in _activeJob. It then runs
 * DownloadBundle, which walks the bundle's resources one by one through DownloadItem, where the
 * worker streams each resource into storage, a finished file is verified, and the resource's
 * settings are updated. Failures and cancellations are logged through virtual hooks and turned
 * into a DownloadResult rather than thrown to the caller. Cancel clears _activeJob and signals the
 * job's token, which the running download observes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using RemoteResources.PortableExtensions;

namespace RemoteResources {

    public class RemoteResourceDownloader<TBundleId, TResource>
        where TBundleId : IEquatable<TBundleId>
        where TResource : IDownloadable<TBundleId>, ICanClone<TResource> {

        // Injected Deps
        private readonly DownloadWorker _worker;
        private readonly RemoteResourceBundleRepository<TBundleId, TResource> _bundleRepository;
        private readonly IRemoteResourceStorage _storage;
        private readonly IRemoteResourceSettings<TBundleId, TResource> _settings;
        private readonly ProgressReporter<TBundleId> _progressReporter;
        private readonly IRemoteResourceVerifier _verifier;
        private readonly IRemoteResourceLogger _logger;

        /// <summary>
        /// Null when idle, after Cancel, or once Download returns; readers copy it into a local
        /// first so the null check and the use act on the same reference.
        /// </summary>
        private Job _activeJob;

        public RemoteResourceDownloader(DownloadWorker worker,
                                        RemoteResourceBundleRepository<TBundleId, TResource> bundleRepository,
                                        IRemoteResourceStorage storage,
                                        IRemoteResourceSettings<TBundleId, TResource> settings,
                                        ProgressReporter<TBundleId> progressReporter,
                                        IRemoteResourceVerifier verifier,
                                        IRemoteResourceLogger logger) {
            _worker = worker;
            _bundleRepository = bundleRepository;
            _settings = settings;
            _storage = storage;
            _progressReporter = progressReporter;
            _verifier = verifier;
            _logger = logger;
        }

        /// <summary>
        /// Returns null both when nothing is running and when the current job has been canceled.
        /// </summary>
        public RemoteResourceBundle<TBundleId, TResource> ActiveDownload {
            get {
                Job job = _activeJob;
                if (job == null || job.IsCanceled) {
                    return null;
                }
                return job.Bundle;
            }
        }

        /// <summary>
        /// Compares ids with IEquatable.Equals, so a canceled or absent job never matches any id.
        /// </summary>
        public bool IsActiveDownload(TBundleId bundleId) {
            Job job = _activeJob;
            if (job != null && !job.IsCanceled) {
                return job.Bundle.Id.Equals(bundleId);
            }
            return false;
        }

        public async Task<DownloadResult> Download(TBundleId bundleId) {
            var bundle = _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId);
            OnBundleDownloadStarted(bundle);
            // Starts as None so that, if an OperationCanceledException occurs before a job exists,
            // IsCancellationRequested is false and the error is classed as a failure rather than a
            // user cancel.
            CancellationToken token = CancellationToken.None;
            try {
                var job = new Job(bundle);
                token = job.Token;
                // Set only after the started hook, so Cancel called before this line has no job to
                // cancel.
                _activeJob = job;
                await DownloadBundle(bundle, token);
                OnBundleDownloadFinished(bundle);
            }
            catch (OperationCanceledException) {
                // Only this job's token being canceled counts as a user cancel; any other
                // OperationCanceledException, such as one raised inside the worker, becomes a
                // failure result carrying a RemoteResourceException.
                if (token.IsCancellationRequested) {
                    OnBundleDownloadCanceled(bundle);
                    return new DownloadResult {
                        IsSuccess = false,
                        IsCanceled = true
                    };
                }
                var e = new RemoteResourceException("Download was canceled internally. Probably http timeout.");
                OnBundleDownloadFailed(bundle, e);
                return new DownloadResult {
                    IsSuccess = false,
                    Error = e
                };
            }
            catch (Exception e) {
                OnBundleDownloadFailed(bundle, e);
                return new DownloadResult {
                    IsSuccess = false,
                    Error = e
                };
            }
            finally {
                // Runs on every path, so ActiveDownload is null once Download completes, fails or
                // is canceled.
                _activeJob = null;
            }
            // Success is re-derived from the resources rather than assumed: with three resources
            // where one ended without IsDownloaded set, IsSuccess is false with no Error. A bundle
            // whose resources are all already downloaded, or empty, yields true.
            return new DownloadResult {
                IsSuccess = bundle.Resources.All(p => p.IsDownloaded)
            };
        }

        public void Pause() {
        }

        public void Resume() {
        }

        /// <summary>
        /// The field is cleared before signalling so ActiveDownload and IsActiveDownload report no
        /// download at once; the awaiting Download then returns an IsCanceled result.
        /// </summary>
        public void Cancel() {
            Job job = _activeJob;
            if (job != null) {
                _activeJob = null;
                job.Cancel();
            }
        }

        protected virtual void OnBundleDownloadStarted(RemoteResourceBundle<TBundleId, TResource> bundle) {
            _logger.Trace($"RemoteResourceBundle (Id = {bundle.Id}) DOWNLOAD STARTED");
        }

        protected virtual void OnBundleDownloadFinished(RemoteResourceBundle<TBundleId, TResource> bundle) {
            _logger.Trace($"RemoteResourceBundle (Id = {bundle.Id}) DOWNLOAD FINISHED");
        }

        protected virtual void OnBundleDownloadCanceled(RemoteResourceBundle<TBundleId, TResource> bundle) {
            _logger.Trace($"RemoteResourceBundle (Id = {bundle.Id}) DOWNLOAD CANCELED");
        }

        protected virtual void OnBundleDownloadFailed(RemoteResourceBundle<TBundleId, TResource> bundle, Exception e) {
            _logger.Error($"RemoteResourceBundle (Id = {bundle.Id}) DOWNLOAD FAILED", e);
        }

        protected virtual void OnResourceDownloadStarted(RemoteResourceBundle<TBundleId, TResource> bundle, TResource resource) {
            _logger.Trace($"RemoteResource (BundleId = {bundle.Id}, Url = {resource.Url}) DOWNLOAD STARTED");
        }

        protected virtual void OnResourceDownloadFinished(RemoteResourceBundle<TBundleId, TResource> bundle, TResource resource) {
            _logger.Trace($"RemoteResource (BundleId = {bundle.Id}, Url = {resource.Url}) DOWNLOAD FINISHED");
        }

        protected virtual void OnResourceDownloadCanceled(RemoteResourceBundle<TBundleId, TResource> bundle, TResource resource) {
            _logger.Trace($"RemoteResource (BundleId = {bundle.Id}, Url = {resource.Url}) DOWNLOAD CANCELED");
        }

        protected virtual void OnResourceDownloadFailed(RemoteResourceBundle<TBundleId, TResource> bundle, TResource resource, Exception e) {
            _logger.Error($"RemoteResource (BundleId = {bundle.Id}, Url = {resource.Url}) DOWNLOAD FAILED", e);
        }

        private async Task DownloadBundle(RemoteResourceBundle<TBundleId, TResource> bundle, CancellationToken token) {
            _progressReporter.SetActiveProgress(bundle);
            // Where is lazy, so each resource's IsDownloaded is checked as MoveNext reaches it,
            // and resources are downloaded strictly in sequence.
            using (IEnumerator<TResource> enumerator = bundle.Resources.Where(p => !p.IsDownloaded).GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    TResource remoteResource = enumerator.Current;
                    OnResourceDownloadStarted(bundle, remoteResource);

                    try {
                        await this.DownloadItem(remoteResource, token);
                        OnResourceDownloadFinished(bundle, remoteResource);
                    }
                    catch (OperationCanceledException) {
                        // Uses the same token test as Download so the per-resource hook and the
                        // bundle result agree on cancel versus failure.
                        if (token.IsCancellationRequested) {
                            OnResourceDownloadCanceled(bundle, remoteResource);
                        }
                        else {
                            var e = new RemoteResourceException("Download was canceled internally. Probably http timeout.");
                            OnResourceDownloadFailed(bundle, remoteResource, e);
                        }
                        // Rethrows the original exception, not the one built for logging, which
                        // stops the remaining resources and lets Download classify it again.
                        throw;
                    }
                    catch (Exception e) {
                        OnResourceDownloadFailed(bundle, remoteResource, e);
                        throw;
                    }
                }
            }
        }

        private async Task DownloadItem(TResource remoteResource, CancellationToken token) {
            // Checked before any storage is opened, so a job canceled between resources touches no
            // file.
            if (token.IsCancellationRequested) {
                token.ThrowIfCancellationRequested();
            }

            // Stays true when the resource is not complete after the worker returns, so the loop
            // ends without verification and the bundle result later reports it as not downloaded.
            bool verified = true;
            ExceptionDispatchInfo exceptionDispatchInfo = null;

            do {
                if (token.IsCancellationRequested) {
                    token.ThrowIfCancellationRequested();
                }

                Stream fileStream = _storage.OpenReadWrite(remoteResource.FileName);
                try {
                    await _worker.Download(remoteResource, fileStream, _progressReporter, token);
                }
                catch (OperationCanceledException) {
                    // Cancellation leaves immediately, skipping the settings update below.
                    throw;
                }
                catch (Exception e) {
                    // An IOException is reported as low disk space only when free space is below
                    // the resource's full Size. Example: 50 bytes free for a 100-byte resource
                    // gives RemoteResourceLowDiskSpaceException wrapping the original.
                    if (e is IOException && _storage.GetAvailableSpace() < remoteResource.Size) {
                        exceptionDispatchInfo = ExceptionDispatchInfo.Capture(new RemoteResourceLowDiskSpaceException("There is not enough space on the disk.", e));
                    }
                    else {
                        exceptionDispatchInfo = ExceptionDispatchInfo.Capture(e);
                    }
                    break;
                }
                finally {
                    // Closes the stream on every path, before the file is verified or deleted
                    // below.
                    fileStream?.Dispose();
                }

                try {
                    if (remoteResource.IsDownloaded) {
                        verified = _verifier.Verify(remoteResource, true);
                        if (!verified) {
                            // A failed verification resets Offset to 0 and deletes the file, so
                            // the next pass downloads from scratch. The loop repeats for as long
                            // as verification fails, unless ThrowOnResourceVerifyError turns the
                            // failure into an exception.
                            remoteResource.Offset = 0;
                            _storage.DeleteFile(remoteResource.FileName);
                            if (RemoteResourcesConfig.ThrowOnResourceVerifyError) {
                                throw new RemoteResourceInvalidException($"Zip validation failed for '{remoteResource.FileName}'.");
                            }
                        }
                    }
                }
                catch (Exception e) {
                    exceptionDispatchInfo = ExceptionDispatchInfo.Capture(e);
                    break;
                }
            }
            while (!verified);

            // Settings are persisted when there was no error or the error is not an IOException,
            // so a reset Offset of 0 is saved even when the verify error is then thrown.
            if (exceptionDispatchInfo == null || !(exceptionDispatchInfo.SourceException is IOException)) {
                _settings.Update(remoteResource);
            }

            // Rethrows with the original stack trace, after the settings update has run.
            exceptionDispatchInfo?.Throw();
        }

        /// <summary>
        /// Pairs a bundle with its own CancellationTokenSource, so canceling one job does not
        /// affect another.
        /// </summary>
        public class Job {

            private readonly CancellationTokenSource _cts;
            private bool _isCanceled;
            public readonly RemoteResourceBundle<TBundleId, TResource> Bundle;

            public Job(RemoteResourceBundle<TBundleId, TResource> bundle) {
                Bundle = bundle;
                _cts = new CancellationTokenSource();
            }

            public CancellationToken Token => _cts.Token;

            public bool IsCanceled => _isCanceled;

            public void Cancel() {
                // Set before signalling, so IsCanceled already reads true when code that observes
                // the token runs.
                _isCanceled = true;
                _cts.Cancel();
            }

        }

    }

}
