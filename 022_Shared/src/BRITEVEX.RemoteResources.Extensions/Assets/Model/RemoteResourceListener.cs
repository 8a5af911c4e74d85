/*
 * Times each download in a queue and reports it through DownloadFinished with the key, a status of
 * OK, Canceled or Failed, the failure message or null, and the duration in milliseconds. Start
 * times are kept per key in a concurrent dictionary, and a finish event for a key with no recorded
 * start is dropped. Dispose unsubscribes all four handlers from the queue.
 */
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using System;
using System.Collections.Concurrent;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteResourceListener : IDisposable
	{
		private readonly RemoteResourceDownloadQueue<string, RemoteAssetsPackage> _remoteAssetsDownloadQueue;
		private readonly ConcurrentDictionary<string, DateTime> _storage;

		public event Action<string, string, string, long> DownloadFinished = delegate { };

		public RemoteResourceListener(RemoteResourceDownloadQueue<string, RemoteAssetsPackage> remoteAssetsDownloadQueue)
		{
			_storage = new ConcurrentDictionary<string, DateTime>();
			_remoteAssetsDownloadQueue = remoteAssetsDownloadQueue;
			_remoteAssetsDownloadQueue.DownloadStarting += OnDownloadStarting;
			_remoteAssetsDownloadQueue.DownloadCanceled += OnDownloadCanceled;
			_remoteAssetsDownloadQueue.DownloadFailed += OnDownloadFailed;
			_remoteAssetsDownloadQueue.Downloaded += OnDownloadFinished;
		}

        private void OnDownloadStarting(string key)
		{
			var time = DateTime.UtcNow;
			// A restart of the same key overwrites the earlier time, so the duration counts from
			// the latest start.
			_storage.AddOrUpdate(key, time, (k, v) => time);
		}

		private void OnDownloadCanceled(string key)
		{
			OnFinished(key, "Canceled", null);
		}

		private void OnDownloadFailed(string key, RemoteResourceException ex)
		{
			OnFinished(key, "Failed", ex.Message);
		}

		private void OnDownloadFinished(string key)
		{
			OnFinished(key, "OK", null);
		}

		private void OnFinished(string key, string status, string exeption)
		{
			DateTime time;
			// TryRemove reports each recorded start at most once, even if several finish events
			// arrive for the key.
			if (_storage.TryRemove(key, out time))
			{
				var duration = DateTime.UtcNow - time;
				// The cast truncates: a start at 1000 ms and a finish at 3500.7 ms report 2500.
				DownloadFinished(key, status, exeption, (long)duration.TotalMilliseconds);
			}
		}

		public void Dispose()
		{
			_remoteAssetsDownloadQueue.DownloadStarting -= OnDownloadStarting;
			_remoteAssetsDownloadQueue.DownloadCanceled -= OnDownloadCanceled;
			_remoteAssetsDownloadQueue.DownloadFailed -= OnDownloadFailed;
			_remoteAssetsDownloadQueue.Downloaded -= OnDownloadFinished;
		}
	}
}
