/*
 * Launches a game automatically when its download finishes. It remembers the game whose machine
 * loading last started, then listens to two download sources, remote resources and game assets,
 * whose ids go through the same handler. On a matching id it launches when the navigation stack is
 * empty, or when the top entry is the ItsOnTheWayPopup, which it cancels first. Subscriptions are
 * made in OnInitialize and removed in OnDispose, so the controller keeps listening while stopped.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using RemoteResources;
using SYDENOR.Common.Controllers.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Games.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.Machines.Views;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Navigation.Controller
{
    public class AutoLaunchGameController : ControllerWithResultBase
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RemoteResourceDownloadQueue<int, RemoteResource> _remoteResourceDownloadQueue;
        private readonly RemoteGameAssetsProgressReporter _remoteGameAssetsProgressReporter;
        private readonly SessionEventAggregator _eventAggregator;
        private readonly Game _game;
        private readonly INavigationStack _navigationStack;
        
        /// <summary>
        /// The latest game whose loading started; each new start replaces it, so only that game can
        /// auto-launch.
        /// </summary>
        private GameIconViewModel _gameViewModel;

        public AutoLaunchGameController(ControllerFactory controllerFactory, IOverlayFactory overlayFactory, 
            RemoteResourceDownloadQueue<int, RemoteResource> remoteResourceDownloadQueue, RemoteGameAssetsProgressReporter remoteGameAssetsProgressReporter,
            SessionEventAggregator eventAggregator, Game game, INavigationStack navigationStack)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _remoteResourceDownloadQueue = remoteResourceDownloadQueue;
            _remoteGameAssetsProgressReporter = remoteGameAssetsProgressReporter;
            _eventAggregator = eventAggregator;
            _game = game;
            _navigationStack = navigationStack;
        }

        protected override void OnInitialize()
        {
            _eventAggregator.MachineLoadingStarts.Subscribe(OnGameLoadingStarted);
            _remoteResourceDownloadQueue.Downloaded += OnGameLoadingComplete;
            _remoteGameAssetsProgressReporter.Downloaded += OnGameAssetLoadingComplete;
        }

        private void OnGameLoadingStarted(GameIconViewModel game)
        {
            _gameViewModel = game;
        }

        private void OnGameLoadingComplete(int gameId)
        {
            // A download that finishes before any loading has started is ignored.
            if (_gameViewModel == null)
            {
                return;
            }

            var itsOnTheWayPopup = _navigationStack.Last() as ItsOnTheWayPopup;

            // The id is compared with both GameId and ResourceId because the two sources report
            // different ids. For example, a game with GameId 42 and ResourceId 1042 matches a
            // finished download reported as either 42 or 1042.
            if (gameId == _gameViewModel.GameModel.GameId
                || gameId == _gameViewModel.GameModel.ResourceId)
            {
                // The game launches only on an empty stack or over the waiting popup; any other
                // screen on top suppresses the launch.
                if (CanLaunchGame
                    || itsOnTheWayPopup != null)
                {
                    itsOnTheWayPopup?.Cancel();
                    // The launch goes through the game's MarshalAsync instead of running inside
                    // the download event, and its task is not awaited here.
                    _game.MarshalAsync(async () => await LaunchGame());
                }
            }
        }

        private void OnGameAssetLoadingComplete(int resourceId)
        {
            // Asset downloads follow the same matching and launch rules as resource downloads.
            OnGameLoadingComplete(resourceId);
        }

        private async Task LaunchGame()
        {
            await this.CreateAndAddController<GameLaunchController, Unit>(_controllerFactory, _overlayFactory, c =>
            {
                c.Game = _gameViewModel;
                // Auto-launch always starts outside free-spins mode and is tagged with the
                // DownloadAutolaunch source.
                c.IsFreeSpinsMode = false;
                c.LaunchSource = GameLaunchSource.DownloadAutolaunch;
            });
        }

        private bool CanLaunchGame
        {
            get { return _navigationStack.IsEmpty; }
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _remoteResourceDownloadQueue.Downloaded -= OnGameLoadingComplete;
            _remoteGameAssetsProgressReporter.Downloaded -= OnGameAssetLoadingComplete;
            _eventAggregator.MachineLoadingStarts.Unsubscribe(OnGameLoadingStarted);
        }
    }
}
