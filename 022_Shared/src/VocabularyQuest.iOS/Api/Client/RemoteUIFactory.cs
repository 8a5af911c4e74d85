/*
 * Creates UI objects through UIFactory, choosing between the overload bound to
 * RemoteSceneResourceAttribute and the plain one. It records the id of every remote asset package
 * reported as initialized. A type gets the remote overload only when downloading from the server
 * is off or when the folder of its attribute's path is among those recorded ids.
 */
using System;
using System.Collections.Generic;
using ContentSystem.Scenes;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteUIFactory : IDisposable
	{
		private readonly UIFactory _uiFactory;
		private readonly RemoteAssetsEventAggregator _eventAggregator;
		private readonly IDownloadAssetsSettings _downloadAssetsSettings;
		private readonly HashSet<string> _remoteAssets = new HashSet<string>();
		public RemoteUIFactory(UIFactory uiFactory, RemoteAssetsEventAggregator eventAggregator, IDownloadAssetsSettings downloadAssetsSettings)
		{
			_uiFactory = uiFactory;
			_eventAggregator = eventAggregator;
			_downloadAssetsSettings = downloadAssetsSettings;

			// Registered in the constructor and removed in Dispose; the set of recorded ids only
			// ever grows.
			_eventAggregator.RemoteAssetsPackageInitialized.SubscribeWithReplay(OnRemoteAssetsPackageInitialized);
		}

		public void Dispose()
		{
			_eventAggregator.RemoteAssetsPackageInitialized.Unsubscribe(OnRemoteAssetsPackageInitialized);
		}

		private void OnRemoteAssetsPackageInitialized(string packageId)
		{
			_remoteAssets.Add(packageId);
		}

		public T Create<T>(bool initialize = false) where T : IDisposableOwner
		{
			if (!_downloadAssetsSettings.DownloadFromServer)
			{
				return _uiFactory.Create<T, RemoteSceneResourceAttribute>(initialize);
			}
			var metadata = ResourceMetadataUtils.GetResourceMetadata<RemoteSceneResourceAttribute>(typeof(T));
			// The folder path must equal a recorded package id exactly.
			if (_remoteAssets.Contains(PathUtils.GetFolderPath(metadata.Path)))
			{
				return _uiFactory.Create<T, RemoteSceneResourceAttribute>(initialize);
			}
			else
			{
				return _uiFactory.Create<T>(initialize);
			}
		}

		public T CreateAndInitialize<T>() where T : IDisposableOwner
		{
			return Create<T>(true);
		}
	}
}
