/*
 * Creates UI controls from either remote or local resources. It subscribes to remote asset package
 * initialization events and records each package id in a set. Create<T> then uses the
 * remote-resource overload only when the folder of the control's resource path is one of those
 * ids. Dispose ends the subscription.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using System.Linq;
using BRITEVEX.Shared.Assets;

namespace BRITEVEX.Shared
{
    public class RemoteUIFactory : IDisposable
    {
        private readonly UIFactory _uiFactory;
        /// <summary>
        /// Package ids of initialized remote asset packages; the set ignores duplicate
        /// notifications.
        /// </summary>
        private readonly HashSet<string> _remoteAssets = new HashSet<string>();
        private readonly IDisposable _eventSubscription;
        
        public RemoteUIFactory(UIFactory uiFactory, RemoteAssetsEventAggregator eventAggregator) 
        {
            _uiFactory = uiFactory;
            // The subscription adds to the set as packages initialize, so the same control type
            // may load locally before its package is ready and remotely afterwards.
            _eventSubscription = eventAggregator.RemoteAssetsPackageInitializedReplay.Subscribe(OnRemoteAssetsPackageInitialized);
        }

        public void Dispose()
        {
            _eventSubscription.Dispose();
        }

        private void OnRemoteAssetsPackageInitialized(string packageId)
        {
            _remoteAssets.Add(packageId);
        }

        public T Create<T>(bool initialize = false)
        {
            var resourcePath = SceneFactory.GetControlResourcePath<RemoteSceneResourceAttribute>(typeof(T));
            // The folder of the control's remote resource path is compared with the recorded
            // package ids.
            bool inRemoteAssets = _remoteAssets.Contains(PathUtils.GetFolderPath(resourcePath));
            if (inRemoteAssets)
            {
                return _uiFactory.Create<T, RemoteSceneResourceAttribute>(initialize);
            }

            // Falls back to the local resource when no recorded package matches.
            return _uiFactory.Create<T>(initialize);
        }

        public T CreateAndInitialize<T>()
        {
            return Create<T>(true);
        }
    }
}
