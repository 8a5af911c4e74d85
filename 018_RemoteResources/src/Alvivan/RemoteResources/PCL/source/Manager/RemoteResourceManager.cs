/*
 * Tracks which resource bundles are downloaded, pending, empty or locked, and feeds bundle ids
 * into the download queue based on those lists. Run must be called once first. It loads the
 * bundles into the repository, sorts them through the initializer and reports pending and done
 * states to the progress reporter. Later calls move ids between the lists and enqueue them, while
 * the queue's Downloaded, DownloadCanceled and DownloadFailed events move ids back to downloaded
 * or pending. The second class wraps any manager and hands every call except Dispose to a
 * ThreadWithContext: value-returning calls go through Send, the others through Post.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using Nito.AsyncEx;

namespace RemoteResources
{
    public class RemoteResourceManager<TBundleId, TResource> : IRemoteResourceManager<TBundleId, TResource>
        where TBundleId : IEquatable<TBundleId>
        where TResource : RemoteResource<TBundleId>, IDownloadable<TBundleId>, ICanClone<TResource>
    {
        private readonly IRemoteResourceBundleInitializer<TBundleId, TResource> _remoteResourceBundleInitializer;
        private readonly IRemoteResourceBundleUpdater<TBundleId, TResource> _remoteResourceBundleUpdater;
        private readonly RemoteResourceBundleRepository<TBundleId, TResource> _bundleRepository;
        private readonly RemoteResourceDownloadQueue<TBundleId, TResource> _remoteResourceDownloadQueue;
        private readonly IRemoteResourceSettings<TBundleId, TResource> _settings;
        private readonly IRemoteResourceStorage _storage;
        private readonly ProgressReporter<TBundleId> _progressReporter;
        private readonly IRemoteResourceLogger _logger;
        /// <summary>
        /// Ids that InitializeBundles found fully downloaded or that the queue reported as
        /// Downloaded; Delete and Update take ids out again.
        /// </summary>
        private readonly List<TBundleId> _downloadedBundleIds;
        /// <summary>
        /// Ids waiting to be downloaded; they leave this list when enqueued and come back on
        /// cancel, failure or Delete.
        /// </summary>
        private readonly List<TBundleId> _pendingBundleIds;
        /// <summary>
        /// Ids of bundles left with no resources after initialization; these are never
        /// pre-downloaded as the next locked bundle.
        /// </summary>
        private readonly List<TBundleId> _emptyBundleIds;
        /// <summary>
        /// ProcessNewUnlockedBundles diffs this list against the new locked set to find which
        /// bundles became unlocked.
        /// </summary>
        private readonly List<TBundleId> _lockedBundleIds;
        /// <summary>
        /// Set by Run: a second Run call throws, and ProcessNewUnlockedBundles throws if Run has
        /// not been called yet.
        /// </summary>
        private bool _ran;
        private readonly RemoteResourceManagerSettings _managerSettings;

        /// <summary>
        /// Chains to the other constructor with a null logger, and only then stores
        /// managerSettings, because the chained body runs first.
        /// </summary>
        public RemoteResourceManager(RemoteResourceManagerSettings managerSettings,
            IRemoteResourceBundleInitializer<TBundleId, TResource> remoteResourceBundleInitializer,
            IRemoteResourceBundleUpdater<TBundleId, TResource> remoteResourceBundleUpdater,
            RemoteResourceBundleRepository<TBundleId, TResource> remoteResourceBundleRepository,
            RemoteResourceDownloadQueue<TBundleId, TResource> remoteResourceDownloadQueue,
            IRemoteResourceSettings<TBundleId, TResource> settings,
            IRemoteResourceStorage storage,
            ProgressReporter<TBundleId> progressReporter)
            : this(remoteResourceBundleInitializer, remoteResourceBundleUpdater, remoteResourceBundleRepository,
                remoteResourceDownloadQueue, settings, storage, progressReporter, null)
        {
            _managerSettings = managerSettings;
        }

        /// <summary>
        /// Falls back to the global config value when _managerSettings is null, which is the case
        /// whenever the second constructor is called directly.
        /// </summary>
        private bool AutoDownloadNextLockedOnLevelUp => _managerSettings?.AutoDownloadNextLockedOnLevelUp ?? RemoteResourcesConfig.AutoDownloadNextLockedOnLevelUp;

        public RemoteResourceManager(IRemoteResourceBundleInitializer<TBundleId, TResource> remoteResourceBundleInitializer,
            IRemoteResourceBundleUpdater<TBundleId, TResource> remoteResourceBundleUpdater,
            RemoteResourceBundleRepository<TBundleId, TResource> remoteResourceBundleRepository,
            RemoteResourceDownloadQueue<TBundleId, TResource> remoteResourceDownloadQueue,
            IRemoteResourceSettings<TBundleId, TResource> settings,
            IRemoteResourceStorage storage,
            ProgressReporter<TBundleId> progressReporter,
            IRemoteResourceLogger logger)
        {
            _remoteResourceBundleInitializer = remoteResourceBundleInitializer;
            _remoteResourceBundleUpdater = remoteResourceBundleUpdater;
            _settings = settings;
            _storage = storage;
            _progressReporter = progressReporter;
            _logger = logger;
            _bundleRepository = remoteResourceBundleRepository;
            _remoteResourceDownloadQueue = remoteResourceDownloadQueue;

            // These handlers are removed again in Dispose.
            _remoteResourceDownloadQueue.Downloaded += OnRemoteResourceDownloaded;
            _remoteResourceDownloadQueue.DownloadCanceled += OnRemoteResourceDownloadCanceled;
            _remoteResourceDownloadQueue.DownloadFailed += OnRemoteResourceDownloadFailed;

            _downloadedBundleIds = new List<TBundleId>();
            _pendingBundleIds = new List<TBundleId>();
            _emptyBundleIds = new List<TBundleId>();
            _lockedBundleIds = new List<TBundleId>();
        }

        public virtual void Dispose()
        {
            _remoteResourceDownloadQueue.Downloaded -= OnRemoteResourceDownloaded;
            _remoteResourceDownloadQueue.DownloadCanceled -= OnRemoteResourceDownloadCanceled;
            _remoteResourceDownloadQueue.DownloadFailed -= OnRemoteResourceDownloadFailed;
            // Dispose also disposes the queue after detaching, so the manager owns the queue's
            // lifetime.
            _remoteResourceDownloadQueue.Dispose();
        }

        public RemoteResourceStatus GetStatus(TBundleId bundleId, bool withSize=false)
        {
            var status = new RemoteResourceStatus
            {
                IsDownloading = IsDownloading(bundleId),
                IsInQueue = IsInQueue(bundleId),
                IsDownloaded = IsDownloaded(bundleId),
                HasUpdate = HasUpdate(bundleId),
                IsPending = IsPending(bundleId),
                IsDelayed = IsDelayed(bundleId)
            };
            // Size is computed only on request because GetSize sums the sizes of every resource in
            // the bundle.
            if (withSize)
            {
                status.Size = GetSize(bundleId);
            }
            return status;
        }

        public bool IsDownloading(TBundleId bundleId)
        {
            return _remoteResourceDownloadQueue.IsDownloading(bundleId);
        }

        public bool IsInQueue(TBundleId bundleId)
        {
            return _remoteResourceDownloadQueue.IsInQueue(bundleId);
        }

        public bool IsDelayed(TBundleId bundleId)
        {
            return _remoteResourceDownloadQueue.IsDelayed(bundleId);
        }

        public void SwitchDownloadMode(DownloadMode downloadMode)
        {
            _remoteResourceDownloadQueue.SwitchDownloadMode(downloadMode);
        }

        public void CancelDownload(TBundleId bundleId)
        {
            _remoteResourceDownloadQueue.Cancel(bundleId);
        }

        public TBundleId[] GetAllBundeIds()
        {
            return _bundleRepository.Ids;
        }

        public virtual void Run(RemoteResourceBundle<TBundleId, TResource>[] bundles, IEnumerable<TBundleId> pendingBundleIds, IEnumerable<TBundleId> lockedBundleIds, bool preDownloadNextLocked = false, TBundleId nextUnlockedBundleId = default(TBundleId))
        {
            if (_ran)
            {
                throw new InvalidOperationException("Run should be called only once");
            }
            _ran = true;

            // The lists are cleared even though they start empty, so the state built below comes
            // only from this call's arguments.
            _downloadedBundleIds.Clear();
            _emptyBundleIds.Clear();
            _pendingBundleIds.Clear();
            _lockedBundleIds.Clear();

            _bundleRepository.SetBundles(bundles);
            _pendingBundleIds.AddRange(pendingBundleIds);
            _lockedBundleIds.AddRange(lockedBundleIds);

            // With no bundles the method returns before initialization and progress reporting, but
            // the pending and locked ids added above stay recorded.
            if (_bundleRepository.IsEmpty)
            {
                return;
            }

            // InitializeBundles may pull ids out of pending and add them to downloaded or empty,
            // so the progress states below must be set after it.
            InitializeBundles(bundles);

            _progressReporter.SetState(_pendingBundleIds.ToArray(), ProgressState.Pending);
            _progressReporter.SetState(_downloadedBundleIds.ToArray(), ProgressState.Done);

            if (AutoDownloadNextLockedOnLevelUp)
            {
                // The next bundle is pre-enqueued as non-priority only when it is neither
                // downloaded nor empty. If no id is passed, default(TBundleId) is checked instead.
                if (preDownloadNextLocked && !_downloadedBundleIds.Contains(nextUnlockedBundleId) && !_emptyBundleIds.Contains(nextUnlockedBundleId))
                {
                    _remoteResourceDownloadQueue.EnsureAllowedInLimitedMode(nextUnlockedBundleId);
                    _remoteResourceDownloadQueue.EnqueueNonPriority(nextUnlockedBundleId);
                }
            }
        }

        public virtual void ProcessNewBundles(RemoteResourceBundle<TBundleId, TResource>[] newBundles, IEnumerable<TBundleId> newPendingBundleIds, IEnumerable<TBundleId> newLockedBundleIds)
        {
            // An empty array returns early, so the pending and locked ids passed with it are not
            // recorded.
            if (newBundles.Length == 0)
            {
                return;
            }

            _bundleRepository.AddBundles(newBundles);

            _pendingBundleIds.AddRange(newPendingBundleIds);
            _lockedBundleIds.AddRange(newLockedBundleIds);

            InitializeBundles(newBundles);

            // Reports as Pending only the new ids that are still pending after initialization. For
            // example, if the new pending ids are A and B and B turns out fully downloaded, only A
            // is reported. Done is re-reported for every downloaded id, old ones included.
            _progressReporter.SetState(newPendingBundleIds.Where(id => _pendingBundleIds.Contains(id)).ToArray(), ProgressState.Pending);
            _progressReporter.SetState(_downloadedBundleIds.ToArray(), ProgressState.Done);
        }

        public int GetSize(TBundleId bundleId)
        {
            var remoteResources = _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId).Resources;

            // Adds up every resource's Size, e.g. 10 and 25 give 35; a bundle with no resources
            // gives 0.
            return remoteResources.Sum(r => r.Size);
        }

        public bool IsPending(TBundleId bundleId)
        {
            return _pendingBundleIds.Contains(bundleId);
        }

        public bool IsDownloaded(TBundleId bundleId)
        {
            // Being listed as downloaded is not enough; every resource must also report
            // IsDownloaded.
            if (_downloadedBundleIds.Contains(bundleId))
            {
                var remoteResourceBundle = _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId);
                return remoteResourceBundle.Resources.All(r => r.IsDownloaded);
            }
            return false;
        }

        public bool HasUpdate(TBundleId bundleId)
        {
            // Only bundles listed as downloaded are checked with the updater; every other id gives
            // false.
            if (_downloadedBundleIds.Contains(bundleId))
            {
                var remoteResourceBundle = _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId);
                var hasUpdate = _remoteResourceBundleUpdater.HasUpdate(remoteResourceBundle);
                return hasUpdate;
            }
            
            return false;
        }

        public void Delete(TBundleId bundleId)
        {
            // Remove returns false for ids not listed as downloaded, and then Delete does nothing.
            var success = _downloadedBundleIds.Remove(bundleId);
            if (success)
            {
                var remoteResourceBundle = _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId);
                foreach (var remoteResource in remoteResourceBundle.Resources)
                {
                    _storage.DeleteFile(remoteResource.FileName);
                    _settings.Delete(remoteResource);
                    // Each resource loses its file and its stored settings, and its Offset goes
                    // back to 0.
                    remoteResource.Offset = 0;
                }
                // Back in pending and reported as Pending, so DownloadOrPrioritize can enqueue the
                // bundle again.
                _pendingBundleIds.Add(bundleId);
                _progressReporter.SetState(bundleId, ProgressState.Pending);
            }
        }

        public void DownloadOrPrioritize(TBundleId bundleId, bool ensureAllowedInLimitedMode)
        {
            if (ensureAllowedInLimitedMode)
            {
                _remoteResourceDownloadQueue.EnsureAllowedInLimitedMode(bundleId);
            }
            // The checks run in order: Restricted mode stops everything, then a queued or delayed
            // id is prioritized, then a pending id is moved into the queue.
            if (_remoteResourceDownloadQueue.DownloadMode == DownloadMode.Restricted)
            {
                return;
            }
            if (_remoteResourceDownloadQueue.PrioritizeInQueue(bundleId))
            {
                return;
            }
            if (_remoteResourceDownloadQueue.PioritizeDelayed(bundleId))
            {
                return;
            }
            if (_pendingBundleIds.Contains(bundleId))
            {
                // If the current mode does not allow this bundle, it stays pending and nothing is
                // enqueued.
                if (_remoteResourceDownloadQueue.CanDownloadInCurrentMode(bundleId))
                {
                    _pendingBundleIds.Remove(bundleId);
                    _remoteResourceDownloadQueue.Enqueue(bundleId);
                }
                return;
            }
            // Reached when the id is in none of the states above, for example when it is already
            // downloaded; this only breaks into an attached debugger and otherwise does nothing.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        public bool Update(TBundleId bundleId)
        {
            // Only downloaded bundles can be updated. Removing the id first makes IsDownloaded and
            // HasUpdate return false while the update downloads; for any other id the method
            // returns false.
            var success = _downloadedBundleIds.Remove(bundleId);
            if (success)
            {
                var remoteResourceBundle = _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId);
                _remoteResourceBundleUpdater.Update(remoteResourceBundle);
                _remoteResourceDownloadQueue.EnsureAllowedInLimitedMode(bundleId);
                _remoteResourceDownloadQueue.Enqueue(bundleId);
                return true;
            }
            return false;
        }

        public void ProcessNewUnlockedBundles(IEnumerable<TBundleId> newLockedBundleIds, bool preDownloadNextLocked, TBundleId nextUnlockedBundleId = default(TBundleId))
        {
            if (!_ran)
            {
                throw new InvalidOperationException("ProcessNewUnlockedBundles should be called only after Run call");
            }
            // Unlocked ids are those locked before but missing from the new set. For example,
            // locked {1,2,3} and new locked {3} give {1,2}.
            var newUnlockedBundleIds = _lockedBundleIds.Except(newLockedBundleIds).ToList();

            if (AutoDownloadNextLockedOnLevelUp)
            {
                // Unlike in Run, the next bundle is also skipped when it is already downloading or
                // queued, because it joins the list that gets enqueued below.
                if (preDownloadNextLocked && 
                    !_downloadedBundleIds.Contains(nextUnlockedBundleId) && 
                    !_emptyBundleIds.Contains(nextUnlockedBundleId) &&
                    !_remoteResourceDownloadQueue.IsDownloading(nextUnlockedBundleId) &&
                    !_remoteResourceDownloadQueue.IsInQueue(nextUnlockedBundleId))
                {
                    newUnlockedBundleIds.Add(nextUnlockedBundleId);
                    _remoteResourceDownloadQueue.EnsureAllowedInLimitedMode(nextUnlockedBundleId);
                }
            }

            foreach (var newUnlockedBundleId in newUnlockedBundleIds)
            {
                // Every unlocked id leaves the locked list. Only ids not already downloaded are
                // taken out of pending and enqueued as non-priority.
                _lockedBundleIds.Remove(newUnlockedBundleId);
                if (!_downloadedBundleIds.Contains(newUnlockedBundleId))
                {
                    _pendingBundleIds.Remove(newUnlockedBundleId);
                    _remoteResourceDownloadQueue.EnqueueNonPriority(newUnlockedBundleId);
                }
            }
        }

        protected virtual void OnRemoteResourceDownloaded(TBundleId bundleId)
        {
            // Only records the id. IsDownloaded still checks each resource, and no Done state is
            // reported from here.
            _downloadedBundleIds.Add(bundleId);
        }

        protected virtual void OnRemoteResourceDownloadCanceled(TBundleId bundleId)
        {
            // Cancel and failure both return the id to pending and report it as Pending, so
            // DownloadOrPrioritize can enqueue it again.
            _pendingBundleIds.Add(bundleId);
            _progressReporter.SetState(bundleId, ProgressState.Pending);
        }

        protected virtual void OnRemoteResourceDownloadFailed(TBundleId bundleId, RemoteResourceException error)
        {
            _pendingBundleIds.Add(bundleId);
            _progressReporter.SetState(bundleId, ProgressState.Pending);
        }

        private void InitializeBundles(IEnumerable<RemoteResourceBundle<TBundleId, TResource>> bundles)
        {
            foreach (var remoteResourceBundle in bundles)
            {
                _remoteResourceBundleInitializer.InitializeBundle(remoteResourceBundle);
                // An initialized bundle with no resources is marked empty; one whose every
                // resource is downloaded is marked downloaded. Any other bundle keeps whatever
                // pending state the caller gave it.
                if (remoteResourceBundle.Resources.Count == 0)
                {
                    _pendingBundleIds.Remove(remoteResourceBundle.Id);
                    _emptyBundleIds.Add(remoteResourceBundle.Id);
                }
                else if (remoteResourceBundle.Resources.All(p => p.IsDownloaded))
                {
                    _downloadedBundleIds.Add(remoteResourceBundle.Id);
                    _pendingBundleIds.Remove(remoteResourceBundle.Id);
                }
            }
        }
    }

    public class RemoteResourceManagerAODecorator<TBundleId, TResource> : IRemoteResourceManager<TBundleId, TResource> where TBundleId : IEquatable<TBundleId> where TResource : IDownloadable<TBundleId>
    {
        /// <summary>
        /// Every call except Dispose runs through this context instead of on the caller's thread.
        /// </summary>
        private readonly ThreadWithContext _context;
        private readonly IRemoteResourceManager<TBundleId, TResource> _remoteResourceManager;

        public RemoteResourceManagerAODecorator(ThreadWithContext context, 
            IRemoteResourceManager<TBundleId, TResource> remoteResourceManager)
        {
            _context = context;
            _remoteResourceManager = remoteResourceManager;
        }

        public void Run(RemoteResourceBundle<TBundleId, TResource>[] bundles, IEnumerable<TBundleId> pendingBundleIds, IEnumerable<TBundleId> lockedBundleIds, bool preDownloadNextLocked = false, TBundleId nextUnlockedBundleId = default(TBundleId))
        {
            // Commands go to the context with Post and return nothing. Queries below use Send and
            // return the value captured by their lambda.
            _context.Post(() =>
            {
                _remoteResourceManager.Run(bundles, pendingBundleIds, lockedBundleIds, preDownloadNextLocked, nextUnlockedBundleId);
            });
        }

        public void ProcessNewBundles(RemoteResourceBundle<TBundleId, TResource>[] newBundles, IEnumerable<TBundleId> newPendingBundleIds, IEnumerable<TBundleId> newLockedBundleIds)
        {
            _context.Post(() =>
            {
                _remoteResourceManager.ProcessNewBundles(newBundles, newPendingBundleIds, newLockedBundleIds);
            });
        }

        public void ProcessNewUnlockedBundles(IEnumerable<TBundleId> newLockedBundleIds, bool preDownloadNextLocked = false, TBundleId nextUnlockedBundleId = default(TBundleId))
        {
            _context.Post(() =>
            {
                _remoteResourceManager.ProcessNewUnlockedBundles(newLockedBundleIds, preDownloadNextLocked, nextUnlockedBundleId);
            });
        }

        public RemoteResourceStatus GetStatus(TBundleId bundleId, bool withSize=false)
        {
            // This starting value is replaced inside the lambda passed to Send by the wrapped
            // manager's status.
            var status = new RemoteResourceStatus();

            _context.Send(() =>
            {
                status = _remoteResourceManager.GetStatus(bundleId, withSize);
            });

            return status;
        }

        public bool IsDownloaded(TBundleId bundleId)
        {
            bool result = false;
            _context.Send(() =>
            {
                result = _remoteResourceManager.IsDownloaded(bundleId);               
            });
            return result;
        }

        public bool Update(TBundleId bundleId)
        {
            // Update changes state but uses Send, because the caller needs its bool result.
            bool result = false;
            _context.Send(() =>
            {
                result = _remoteResourceManager.Update(bundleId);               
            });
            return result;
        }

        public void Delete(TBundleId bundleId)
        {
            _context.Post(() => _remoteResourceManager.Delete(bundleId));
        }

        public void DownloadOrPrioritize(TBundleId bundleId, bool ensureAllowedInLimitedMode)
        {
            _context.Post(() =>
            {
                _remoteResourceManager.DownloadOrPrioritize(bundleId, ensureAllowedInLimitedMode);
            });
        }

        public void SwitchDownloadMode(DownloadMode downloadMode)
        {
            _context.Post(() =>
            {
                _remoteResourceManager.SwitchDownloadMode(downloadMode);
            });
        }

        public void CancelDownload(TBundleId bundleId)
        {
            _context.Post(() => _remoteResourceManager.CancelDownload(bundleId));
        }

        public TBundleId[] GetAllBundeIds()
        {
            TBundleId[] result = null;
            _context.Send(() =>
            {
                result = _remoteResourceManager.GetAllBundeIds();
            });
            return result;
        }

        public void Dispose()
        {
            // Dispose bypasses the context and calls the wrapped manager directly.
            _remoteResourceManager.Dispose();
        }
    }
}
