/*
 * Tracks one batch of asset packages that share an importance level. Downloading subscribes to the
 * shared package events, asks the manager to download each package not yet on disk, and returns a
 * task that completes when every package's Downloading task completes. The event handlers settle
 * the matching package's operation as succeeded, failed or canceled. Dispose unsubscribes and
 * calls TrySetCanceled on every package's operation with the stored token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using XLog;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay(),nq}")]
	internal sealed class ImportanceQueue : IDisposable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ImportanceQueue));

		private readonly Dictionary<string, RemoteAssetsPackage> _packages;
		private readonly IRemoteResourceManager<string, RemoteAssetsPackage> _manager;
		private readonly RemoteAssetsEventAggregator _events;
		private CancellationToken _cancelToken;
		private bool _disposed;

		public ImportanceQueue(PackageImportance importance, IEnumerable<RemoteAssetsPackage> packages, IRemoteResourceManager<string, RemoteAssetsPackage> manager, RemoteAssetsEventAggregator events)
		{
			Importance = importance;
			// ToDictionary throws if two packages share a bundle id.
			_packages = packages.ToDictionary(b => b.BundleId, b => b);
			_manager = manager;
			_events = events;
		}

		public PackageImportance Importance { get; }

		public void Dispose()
		{
			// Repeated Dispose calls return here, so handlers are unsubscribed only once.
			if (_disposed) return;
			_disposed = true;

			_events.RemoteAssetsPackageInitialized.Unsubscribe(OnPackageReady);
			_events.RemoteAssetsPackageFailed.Unsubscribe(OnPackageFailed);
			_events.RemoteAssetsPackageCanceled.Unsubscribe(OnPackageCanceled);

			foreach (var pair in _packages)
			{
				pair.Value.DownloadingOperation.TrySetCanceled(_cancelToken);
			}
		}

		public Task Downloading(CancellationToken token)
		{
			_cancelToken = token;

			// Subscribing before any download starts means events raised during the loop below
			// already reach this queue.
			_events.RemoteAssetsPackageInitialized.Subscribe(OnPackageReady);
			_events.RemoteAssetsPackageFailed.Subscribe(OnPackageFailed);
			_events.RemoteAssetsPackageCanceled.Subscribe(OnPackageCanceled);

			foreach (var pair in _packages)
			{
				if (_manager.IsDownloaded(pair.Key))
				{
					Log.Debug($"Package [{pair.Key}] already downloaded; skipping.");
					pair.Value.DownloadingOperation.TrySetResult(null);
					continue;
				}

				_manager.DownloadOrPrioritize(pair.Key, true);
			}

			return Task.WhenAll(_packages.Select( p => p.Value.Downloading));
		}

		private void OnPackageFailed(string bundleId)
		{
			RemoteAssetsPackage package;
			// The event aggregator is shared, so ids that belong to other queues are ignored here.
			if (_packages.TryGetValue(bundleId, out package))
			{
				// A failed package faults its operation and therefore the task from Downloading;
				// the downloader catches this exception type and stops.
				var ex = new RemoteResourceException("Package " + package.BundleId + " download failed for some reason.");
				package.DownloadingOperation.TrySetException(ex);
			}
		}

		private void OnPackageCanceled(string bundleId)
		{
			RemoteAssetsPackage package;
			if (_packages.TryGetValue(bundleId, out package))
			{
				package.DownloadingOperation.TrySetCanceled();
			}
		}

		private void OnPackageReady(string bundleId)
		{
			Log.Trace($"Package [{bundleId}] successfully initialized.");
			RemoteAssetsPackage package;
			if (_packages.TryGetValue(bundleId, out package))
			{
				package.DownloadingOperation.TrySetResult(null);
			}
		}
	}
}
