/*
 * Owns the game icon provider handed out to callers and coordinates the MachineIcons remote asset
 * package. The constructor builds a default provider and holds a reference on it. If resources
 * come from the server, it waits for the package-initialized event; otherwise it calls Upgrade at
 * once. GetProvider and Dispose share one lock, so the provider is not returned once Dispose has
 * run. Two cancellation sources separate stopping the package listener from disposing the whole
 * factory.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Utils;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Caching;
using SYDENOR.Common.Network;
using SYDENOR.Common.Env;
using SYDENOR.Common.Resources;
using SYDENOR.Common.Time;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Assets.Model;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Common.Model;
using RemoteResources;
using RemoteResources.Model;
using XLog;

namespace BRITEVEX.Shared.Icons
{
    public partial class GameIconProviderFactory : IDisposable
    {
        static readonly Logger Log = LogManager.Default.GetLogger("GameIconProviderFactory");

        private const string MachineIconsPackage = "MachineIcons";
        private readonly Game _game;
        private readonly WebImageLoader _webImageLoader;
        private readonly IKeyValueStorage _keyStorage;
        private readonly ResourceManager _resourceManager;
        private readonly IRemoteResourceManager<string, RemoteAssetsPackage> _remoteResourceManager;
        private readonly RequestPackageCommand _requestPackageCommand;

        /// <summary>
        /// This source is linked to _disposeCancellationSource. Cancelling it alone ends the
        /// subscription token and the package request token, while disposal cancels both.
        /// </summary>
        private readonly CancellationTokenSource _eventCancellationSource;
        private readonly CancellationTokenSource _disposeCancellationSource;

        private DisposableSource _disposableSource;

        private IGameIconProvider _gameIconProvider;
        
        private bool _localAvailable;

        private readonly object _sync = new object();

        public GameIconProviderFactory(Game game, WebImageLoader webImageLoader, IKeyValueStorage keyStorage, ResourceManager resourceManager, 
            RemoteAssetsEventAggregator eventAggregator, IRemoteResourceManager<string, RemoteAssetsPackage> remoteResourceManager, RequestPackageCommand requestPackageCommand)
        {
            _game = game;
            _webImageLoader = webImageLoader;
            _keyStorage = keyStorage;
            _resourceManager = resourceManager;
            _remoteResourceManager = remoteResourceManager;
            _requestPackageCommand = requestPackageCommand;

            _disposeCancellationSource = new CancellationTokenSource();
            _eventCancellationSource = CancellationTokenSource.CreateLinkedTokenSource(_disposeCancellationSource.Token);

            _gameIconProvider = CreateGameIconProvider();

            if (_resourceManager.DownloadFromServer)
            {
                eventAggregator.RemoteAssetsPackageInitializedReplay.Subscribe(OnRemoteAssetsPackageInitilized, _eventCancellationSource.Token);
            }
            else
            {
                Upgrade();
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _disposeCancellationSource.Cancel();

                _disposableSource.DisposeIfNotNull();
                // Release balances the AddReference taken in CreateGameIconProvider.
                _gameIconProvider.Release();
            }
        }

        public IGameIconProvider GetProvider()
        {
            lock (_sync)
            {
                // Once disposed, callers get null rather than a released provider.
                if (_disposeCancellationSource.IsCancellationRequested)
                {
                    return null;
                }

                // While local icons are not available, each call re-checks the package.
                // RequestMachineIcons is async void, so this returns the current provider without
                // waiting for the download.
                if (!_localAvailable)
                {
                    RequestMachineIcons();
                }

                return _gameIconProvider;
            }
        }

        private GameIconProvider CreateGameIconProvider()
        {
            Log.Info(LogCategory.UiEngine | LogCategory.Init, "Loading Default Game Icon Provider.");

            GameIconProvider gameIconProvider = new GameIconProvider(_game, _webImageLoader, _keyStorage);
            // This reference is owned by the factory, and Dispose releases it.
            gameIconProvider.AddReference();

            return gameIconProvider;
        }

        private void OnRemoteAssetsPackageInitilized(string packageId)
        {
            if (packageId != MachineIconsPackage)
            {
                return;
            }

            // Only the first MachineIcons notification is acted on. Cancelling here cancels the
            // token the subscription was registered with, and later RequestMachineIcons calls get
            // an already-cancelled token.
            _eventCancellationSource.Cancel();

            Upgrade();
        }

        private async void RequestMachineIcons()
        {
            // The request is skipped while the package is queued or downloading, so repeated
            // GetProvider calls do not ask again for the same package.
            var remoteStatus = _remoteResourceManager.GetStatus(MachineIconsPackage, false);

            if (!remoteStatus.IsInQueue && !remoteStatus.IsDownloading)
            {
                await _requestPackageCommand.Execute(_eventCancellationSource.Token, MachineIconsPackage, TimeSpan.Zero);
            }
        }
    }
}
