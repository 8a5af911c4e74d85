/*
 * Adapts the generic remote resource manager to asset bundles that each hold one package, sending
 * an analytics event at each stage of a download. Run registers every bundle with a fresh retry
 * count, lets it download in limited mode, and queues the pending ones as non-priority. A failed
 * download that is reported as missing is dropped. Other failures send an error event and are
 * queued again. A package reported invalid is first moved to the newest version in the assets map.
 * A finished download is passed to the initializer. The DownloadStarting subscription made in the
 * constructor is removed in Dispose, before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RemoteResources;
using SYDENOR.Common.Network;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Assets.Model;
using EventStreaming;

namespace BRITEVEX.Shared.Assets.Logic
{
	/// <summary>
	/// AssetsManager works with one remote package per resource bundle.
	/// This has several consequences:
	///		- one downloaded package overrides the previous one
	///     - number of downloaded packages can be controlled via RemoteResourceSettings, there is no need to keep the old ones
	///     - there is no finalization step, once package is downloaded it immediately overrides the local version
	/// </summary>
	public class RemoteAssetsManager : RemoteResourceManager<string, RemoteAssetsPackage>
	{
		/// <summary>
		/// Caps the retries counted per bundle. Only retries made off WiFi are counted, so on WiFi
		/// this limit does not stop retries.
		/// </summary>
		private const int MaxAttempts = 3;

		/// <summary>
		/// Retry count per bundle id. Entries are created only in Run, and the failure handler
		/// reads them with the indexer.
		/// </summary>
		private readonly Dictionary<string, uint> _attempts = new Dictionary<string, uint> ();
		private readonly RemoteAssetsBundleInitializer _initializer;
		private readonly RemoteResourceDownloadQueue<string, RemoteAssetsPackage> _downloadQueue;
		private readonly RemoteAssetsStorage _storage;
		private readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _settings;
		private readonly RemoteAssetsProvider _provider;
		private readonly INetworkConnectionManager _connectionManager;
		private readonly IEventStreaming _stream;

		public RemoteAssetsManager (
			RemoteAssetsBundleInitializer remoteResourceBundleInitializer,
			IRemoteResourceBundleUpdater<string, RemoteAssetsPackage> remoteResourceBundleUpdater,
			RemoteResourceBundleRepository<string, RemoteAssetsPackage> remoteResourceBundleRepository,
			RemoteResourceDownloadQueue<string, RemoteAssetsPackage> remoteResourceDownloadQueue,
			IRemoteResourceSettings<string, RemoteAssetsPackage> remoteResourceSettings,
			RemoteAssetsStorage remoteResourceStorage,
			ProgressReporter<string> progressReporter,
			IRemoteResourceLogger logger,
			INetworkConnectionManager connectionManager,
			RemoteAssetsProvider provider,
			IEventStreaming stream)
			: base (
				remoteResourceBundleInitializer,
				remoteResourceBundleUpdater,
				remoteResourceBundleRepository,
				remoteResourceDownloadQueue, 
				remoteResourceSettings, 
				remoteResourceStorage, 
				progressReporter,
				logger)
		{
			_initializer = remoteResourceBundleInitializer;
			_downloadQueue = remoteResourceDownloadQueue;
			_settings = remoteResourceSettings;
			_storage = remoteResourceStorage;
			_connectionManager = connectionManager;

			_provider = provider;
			_stream = stream;

			// Must stay paired with the unsubscription in Dispose, or the queue keeps this manager
			// alive and keeps calling it.
			_downloadQueue.DownloadStarting += OnRemoteResourceDownloadStarting; 
		}

		public override void Dispose ()
		{
			_downloadQueue.DownloadStarting -= OnRemoteResourceDownloadStarting; 
			
			base.Dispose ();
		}
		
		private void OnRemoteResourceDownloadStarting (string bundleId)
		{
			// Creates the bundle's own subdirectory under the storage root before the queue starts
			// writing that bundle's files.
			_storage.Directory.Subdirectory (bundleId).Create ();
		}

		public override void Run (RemoteResourceBundle<string, RemoteAssetsPackage>[] bundles, IEnumerable<string> pendingBundleIds, IEnumerable<string> lockedBundleIds, bool preDownloadNextLocked = false, string nextUnlockedBundleId = null)
		{
			base.Run (bundles, pendingBundleIds, lockedBundleIds, preDownloadNextLocked, nextUnlockedBundleId);

			// Takes only the first resource of each bundle, matching the one-package-per-bundle
			// model.
			var packages = bundles.Select(b => b.Resources.First());
			
			foreach (var package in packages) {

				var bundleId = package.BundleId;
				// Resetting to zero on every Run gives each bundle a full retry budget again.
				_attempts [bundleId] = 0;
				_downloadQueue.EnsureAllowedInLimitedMode(bundleId);

				// Bundles that are not pending are still registered above but are not queued.
				if (IsPending (bundleId)) {
					var version = package.Version;
					var url = package.Url;

					_stream.SendEvent (new PackagePendingEvent (bundleId, version, url));
	                
					_downloadQueue.EnqueueNonPriority (bundleId);
				}
			}
		}

		protected override void OnRemoteResourceDownloadFailed (string bundleId, RemoteResourceException error)
		{
			// The settings entry is a list whose first element is the bundle's package.
			var assetsPackages = _settings.Get (bundleId);
			var assetsPackage = assetsPackages.First ();

			// These values are captured before the invalid branch can rewrite the package. As a
			// result, the error and pending events report the version and URL that failed.
			var bundleIdCopy = assetsPackage.BundleId;
			var version = assetsPackage.Version;
			var url = assetsPackage.Url;
	        
			// reporting doesn't allow download!
			base.OnRemoteResourceDownloadFailed (assetsPackage.BundleId, error);

			// A missing package is not retried and sends no error event.
			if (error is RemoteResourceMissingException) {
				_stream.SendEvent (new PackageMissingEvent (assetsPackage.BundleId, assetsPackage.Version, assetsPackage.Url));

				return;
			} else if (error is RemoteResourceInvalidException) {
				// Rewrites the package's version and URL to the newest version in the assets map,
				// then stores the list back so the retry below fetches that version.
				_provider.SetLastVersion (assetsPackage);
				
				// update package info
				_settings.Set (assetsPackage.BundleId, assetsPackages);
			}

			var errorMessage = error.Message;
			_stream.SendEvent (new PackageErrorEvent (bundleIdCopy, version, url, errorMessage));

			// Retries only while under the limit and not already queued. Off WiFi the counter goes
			// 0→1→2→3; on the next failure 3 < 3 is false, so there are at most three counted
			// retries per Run.
			if (_attempts [bundleIdCopy] < MaxAttempts && !_downloadQueue.IsInQueue (bundleIdCopy)) {
				if (_connectionManager.ConnectionType != NetworkConnection.WiFi)
					_attempts [bundleIdCopy]++;

				// pending event
				_stream.SendEvent (new PackagePendingEvent (bundleIdCopy, version, url));
				
				_downloadQueue.EnqueueNonPriority (bundleIdCopy);
				
			} 
		}

		protected override void OnRemoteResourceDownloaded (string bundleId)
		{
			// Package info is read before the base handler runs, and the bundle id from settings
			// is used for the event and the initializer.
			var package = _settings.Get (bundleId).First ();
			var bundleIdCopy = package.BundleId;
			var version = package.Version;
			var url = package.Url;
			
			_stream.SendEvent (new PackageDownloadedEvent (bundleIdCopy, version, url));		
			
			base.OnRemoteResourceDownloaded (bundleId);

			// Initialization runs only after the base handler has processed the finished download.
			_initializer.InitializeRemoteAssetsPackage (bundleIdCopy);
		}
	}
}
