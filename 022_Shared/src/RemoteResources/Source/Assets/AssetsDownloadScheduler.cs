/*
 * Groups incoming asset packages by importance into ImportanceQueue batches and pushes them into a
 * blocking collection backed by a priority queue sized for five levels and keyed by importance. It
 * starts a worker whenever the current one has completed. The initial downloader has no
 * collection, so it reports completed, and the first Schedule call replaces it with a real worker;
 * a worker that stops later is replaced the same way.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using XLog;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public class AssetsDownloadScheduler : IDisposable
	{
		private const int MaxPriorities = 5;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AssetsDownloadScheduler));

        private readonly IRemoteResourceManager<string, RemoteAssetsPackage> _manager;
        private readonly RemoteAssetsEventAggregator _assetsEventAggregator;

        private ImportanceQueueDownloader _downloader;
		private readonly BlockingCollection<ImportanceQueue> _queues;

        public AssetsDownloadScheduler(IRemoteResourceManager<string, RemoteAssetsPackage> manager, RemoteAssetsEventAggregator assetsEventAggregator)
        {
            _manager = manager;
            _assetsEventAggregator = assetsEventAggregator;

			var queue = new Model.PriorityQueue<ImportanceQueue>(
				MaxPriorities,
				rq => (int)rq.Importance);
            _queues = new BlockingCollection<ImportanceQueue>(queue);
            _downloader = new ImportanceQueueDownloader();
        }

        public void Dispose()
        {
            _downloader.Dispose();
        }

        public void Schedule( IEnumerable<RemoteAssetsPackage> packages )
        {
            CreateQueues(packages);
            EnsureWorkerRuns();
        }

        private void EnsureWorkerRuns()
        {
            var current = _downloader;
            if (current.IsCompleted)
            {
                Log.Trace("Creating new worker.");
                var worker = new ImportanceQueueDownloader(_queues);
                // Only the caller whose compare-exchange swaps out the completed worker starts the
                // new one, so two racing Schedule calls can't both start a worker.
                if (current == Interlocked.CompareExchange(ref _downloader, worker, current))
                {
                    Log.Trace("Starting newly created worker.");
                    Task.Factory.StartNew(worker.Run, TaskCreationOptions.LongRunning).AvoidUnobserved();
                }
            }
        }

        private void CreateQueues(IEnumerable<RemoteAssetsPackage> packages)
        {
            var buckets = new List<RemoteAssetsPackage>[MaxPriorities];

            for (var i = 0; i < MaxPriorities; i++)
            {
                buckets[i] = new List<RemoteAssetsPackage>();
            }

            foreach (var item in packages)
            {
                // Importance must cast to 0–4, or indexing the five buckets throws.
                var idx = (int) item.Importance;
                buckets[idx].Add(item);
            }

	        // Each non-empty bucket becomes one queue; e.g. importances 0, 2, 2 yield a queue of
	        // one package at level 0 and a queue of two packages at level 2.
	        for (var i = 0; i < buckets.Length; i++)
	        {
		        var packageList = buckets[i];
		        if (packageList.Count > 0)
		        {
			        _queues.Add(new ImportanceQueue((PackageImportance)i, packageList, _manager, _assetsEventAggregator));
		        }
	        }
        }
	}
}
