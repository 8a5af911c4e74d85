/*
 * Routes each bundle operation to one of two backends: the game-assets manager when
 * ResourceVersionProvider marks the bundle as V3, otherwise the older resource manager. Status,
 * update, download, cancel, delete and unlock processing all branch this way, while
 * SwitchDownloadMode goes to both. For a V3 game, CleanResources removes downgraded V3 data and
 * any leftover zip recorded with major version 2. Delete does nothing but log when the bundle is
 * not downloaded. Before a non-V3 download, a saved bundle whose first resource claims version 3
 * or higher is rewritten with the game's own version and url.
 */
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteResourceManagerStrategy
	{
		private readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;
		private readonly RemoteGameAssetsManager _remoteGameAssetsManager;
		private readonly RemoteResourceBundleRepository<int, RemoteResource> _remoteResourceBundleRepository;
		private readonly IAssetsUrlResolver _assetsUrlResolver;

		public RemoteResourceManagerStrategy(
			IRemoteResourceManager<int, RemoteResource> remoteResourceManager,
			RemoteGameAssetsManager remoteGameAssetsManager,
			RemoteResourceBundleRepository<int, RemoteResource> remoteResourceBundleRepository, 
			IAssetsUrlResolver assetsUrlResolver)
		{
			_remoteResourceManager = remoteResourceManager;
			_remoteGameAssetsManager = remoteGameAssetsManager;
			_remoteResourceBundleRepository = remoteResourceBundleRepository;
			_assetsUrlResolver = assetsUrlResolver;
		}

		public bool IsDownloaded(int bundleId)
		{
			return GetStatus(bundleId).IsDownloaded;
		}

		/// <summary>
		/// The version, "0.0.0" by default, is passed only to the V3 backend; the older manager's
		/// status does not take it.
		/// </summary>
		public RemoteResourceStatus GetStatus(int bundleId, string version = "0.0.0")
		{
			if (ResourceVersionProvider.IsV3(bundleId))
			{
				return _remoteGameAssetsManager.GetStatus(bundleId, version);
			}

			return _remoteResourceManager.GetStatus(bundleId);
		}

		public async Task<bool> Update(int bundleId, Version version)
		{
			if (ResourceVersionProvider.IsV3(bundleId))
			{
				return await _remoteGameAssetsManager.Update(bundleId, version);
			}

			return _remoteResourceManager.Update(bundleId);
		}

		public async Task CleanResources(IGameResourceModel game)
		{
			if (game.IsV3)
			{
				// V3 data is removed only when it is downloaded and the game-assets manager
				// reports the game's version as a downgrade.
				if (IsDownloaded(game.ResourceId) && IsV3Downgraded(game))
				{
					await _remoteGameAssetsManager.Delete(game.ResourceId);
				}

				// A zip still recorded with major version 2 for a V3 game is removed as well.
				if (ResourceVersionProvider.GetZipDownloadVersion(game.ResourceId).Major == 2)
				{
					DeleteZip(game);
				}
			}
		}

		public async Task Delete(IGameResourceModel game)
		{
			if (!GetStatus(game.ResourceId, game.ResourceVersion).IsDownloaded)
			{
				// Breaks into an attached debugger before logging, so a delete of a bundle that is
				// not downloaded stops there during debugging.
				if (Debugger.IsAttached)
				{
					Debugger.Break();
				}

				Evtero.Dev.Log.Error("Try to delete already deleted resources for machine " + game.ResourceId);
				return;
			}

			if (ResourceVersionProvider.IsV3(game.ResourceId))
			{
				await _remoteGameAssetsManager.Delete(game.ResourceId);
			}
			else
			{
				DeleteZip(game);
			}
		}

		public void DeleteZip(IGameResourceModel game)
		{
			_remoteResourceManager.Delete(game.ResourceId);
			// Removes the zip record that the bundle initializer adds, so ResourceVersionProvider
			// no longer reports this zip.
			ResourceVersionProvider.RemoveZipDownloaded(game.ResourceId);
		}

		public Task<bool> DownloadOrPrioritize(IGameResourceModel gameModel)
		{
			return DownloadOrPrioritize(gameModel, false);
		}

		public async Task<bool> DownloadOrPrioritize(IGameResourceModel gameModel, bool ensureAllowedInLimitedMode)
		{
			if (ResourceVersionProvider.IsV3(gameModel.ResourceId))
			{
				return await _remoteGameAssetsManager.DownloadOrPrioritize(gameModel.ResourceId, gameModel.ResourceVersion,
																	ensureAllowedInLimitedMode);
			}

			// Must run before the download so the older manager starts from the rewritten version
			// and url.
			ReinitializeV3BundleforV2(gameModel);
			_remoteResourceManager.DownloadOrPrioritize(
				gameModel.ResourceId,
				ensureAllowedInLimitedMode);

            // The older path returns true whatever the download call does, since that call's
            // outcome is not used here.
            return true;
		}

		private bool IsV3Downgraded(IGameResourceModel gameModel)
		{
			return _remoteGameAssetsManager.IsV3Downgraded(gameModel.ResourceId, gameModel.ResourceVersion);
		}

		/// <summary>
		/// Example: a saved first resource at "3.1.0" gets the game's version and the url resolved
		/// from its resource file, while "2.4.0" is left alone. The Version constructor throws when
		/// the saved version string is not a valid version.
		/// </summary>
		private void ReinitializeV3BundleforV2(IGameResourceModel gameModel)
		{
			var preV3Bundle = _remoteResourceBundleRepository.Get<RemoteResourceBundle<int, RemoteResource>>(gameModel.ResourceId);
			// Only the first resource is checked and rewritten; the others stay as saved.
			if (preV3Bundle.Resources != null && preV3Bundle.Resources.Count > 0)
			{
				var remoteResource = preV3Bundle.Resources.First();
				var version = new Version(remoteResource.ResourceVersion);
				if (version.Major >= 3)
				{
					remoteResource.ResourceVersion = gameModel.ResourceVersion;
					remoteResource.UpdateUrl(_assetsUrlResolver.ResolveResource(gameModel.ResourceFile));
				}
			}
		}

		public void CancelDownload(int bundleId)
		{
			if (ResourceVersionProvider.IsV3(bundleId))
			{
				_remoteGameAssetsManager.CancelDownload(bundleId);
			}
			else
			{
				_remoteResourceManager.CancelDownload(bundleId);
			}
		}

		/// <summary>
		/// For V3 the next game is queued or prioritized directly, and the locked ids are used only
		/// by the older manager.
		/// </summary>
		public async Task ProcessNewUnlockedBundles(IEnumerable<int> lockedGameIds, IGameResourceModel nextUnlockedGameModel)
		{
			if (ResourceVersionProvider.IsV3(nextUnlockedGameModel.ResourceId))
			{
				await _remoteGameAssetsManager.DownloadOrPrioritize(nextUnlockedGameModel.ResourceId, nextUnlockedGameModel.ResourceVersion, false);

			}
			else
			{
				_remoteResourceManager.ProcessNewUnlockedBundles(lockedGameIds, true, nextUnlockedGameModel.ResourceId);
			}
		}

		public void SwitchDownloadMode(DownloadMode downloadMode)
		{
			_remoteGameAssetsManager.SwitchDownloadMode(downloadMode);
			_remoteResourceManager.SwitchDownloadMode(downloadMode);
		}
	}
}
