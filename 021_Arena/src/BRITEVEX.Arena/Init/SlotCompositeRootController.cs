/*
 * Runs the signed-in session's screen flow. After an event-bus signal it runs the arena load, then
 * goes either straight into a slot game or into the arena lobby. From there it moves between game,
 * full arena, slim arena and arena rooms, based on the result each child controller reports. On
 * each move the scope owner swaps in a fresh game scope and hands back the previous one, which is
 * disposed once it is released. Retain tokens keep lobby popups loaded while the arena is up and
 * slot popups while a game runs. Load failures end this controller with an AuthenticatedRootResult
 * that describes disposal, a resource error or a login screen mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using XLog;
using ContentSystem;
using Core.Threading;
using Core.Utils;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.Extensions;
using Evtero.Threading;
using Nito.AsyncEx;
using RemoteResources;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Controllers.Infra.EventHandling;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Networking;
using SYDENOR.Common.View;
using SM.RestoreYourBalance.Controller;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.Arena.Facelift;
using BRITEVEX.Arena.Arena.Arena.JackPot;
using BRITEVEX.Arena.Arena.SlimArena;
using BRITEVEX.Arena.Bootstrap;
using BRITEVEX.Arena.Game;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.PhoneScreenIgnore;
using BRITEVEX.Arena.Tutorial;
using BRITEVEX.Arena.Tutorial.Core.Extensions;
using BRITEVEX.Arena.Tutorial.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Routing;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Games.Schedule.Models;
using SM.Localization.API;
using BRITEVEX.Login.API.Model;
using SM.Machine.SSFF;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.PlayerProfile.API;
using BRITEVEX.PlayerProfile.Inbox.API;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using BRITEVEX.Shared.Balance.BalanceSynchronization.Services;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Config;
using BRITEVEX.Shared.Events;
using BRITEVEX.Shared.GameMode;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using SM.Segmentation.API;
using SM.UnlockFeature.MenuButtons;
using SM.UnlockFeature.Utils.Model.Extensions;
using GameIconViewModel = BRITEVEX.Games.API.Model.GameIconViewModel;
using GameModel = BRITEVEX.Games.API.Model.GameModel;
using ArenaRoom = BRITEVEX.Contracts.Arena.ArenaRoom;

namespace BRITEVEX.Arena.Init
{
    /// <summary>
    /// Root controller for the authenticated state. In this class, Complete is called only from
    /// DisposedFallback, FallbackToLogin and ResourcesErrorFallback, so a session that stays
    /// healthy keeps cycling between screens without completing.
    /// </summary>
    public class SlotCompositeRootController : ControllerWithResultBase<AuthenticatedRootResult>


    {
        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("SlotCompositeRootController");


        private readonly IContentProvider _contentProvider;
        private readonly GamesRepositoryStorage _gamesRepositoryStorage;
        private readonly Evtero.Game _game;

        private readonly IGameIconViewModelBuilder _gameIconViewModelBuilder;
        private readonly UIFactory _uiFactory;
        private readonly IGameIconProvider _gameIconProvider;
        private readonly RemoteGameAssetsManager _remoteGameAssetsManager;
        private readonly RemoteResourceManagerStrategy _remoteResourceManagerStrategy;
        /// <summary>
        /// Two queues signal finished downloads: one keyed by integer resource id, one by string
        /// asset package id. ShowSlot subscribes to both and AfterDownload unsubscribes from both.
        /// </summary>
        private readonly RemoteResourceDownloadQueue<int, RemoteResource> _remoteResourceDownloadQueue;
        private readonly RemoteResourceDownloadQueue<string, RemoteAssetsPackage> _remoteAssetsDownloadQueue;
        /// <summary>
        /// FromLoginToLobby sets On and GameId when routing goes to a slot, GetGameModel reads
        /// GameId, and FromGameToArena clears On when the player leaves the game for the full
        /// arena.
        /// </summary>
        private readonly OfflineModeOptions _standMode;
        private readonly IEventBusService _eventBusService;
        private readonly PostLoginRoutingStrategy _postLoginRoutingStrategy;
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ILifetimeScope _authScope;
        private readonly ISlimArenaRedirector _slimArenaRedirector;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// Holds the current game scope. SwitchGameScope installs a new scope and returns the
        /// previous one, which each caller disposes in its release action; Dispose is called when
        /// leaving the game and in OnDispose.
        /// </summary>
        private readonly GameScopeOwner _scopeOwner;

        /// <summary>
        /// Preloader icon state, used only when the slot's resource must be downloaded first and
        /// preloading was requested.
        /// </summary>
        private GameIconViewModel _gameIconViewModel;
        private GameIconNode _iconGamePreloader;
        /// <summary>
        /// Created again for each game by AddControllers and detached by RemoveControllers before
        /// the player leaves a game.
        /// </summary>
        private RestoreYourBalanceMachineTriggerController _restoreYourBalanceController;
        private TournamaniaWinMonitorController _tournamaniaWinMonitorController;
        
        /// <summary>
        /// Kept by ShowSlot so that AfterDownload, which may run later from a download event, can
        /// still remove the load controller that produced this result.
        /// </summary>
        private LoadResult _resultFromLobby;
        /// <summary>
        /// Both are overwritten on each StartNewScope call; the previous scope's lifetime is
        /// managed through _scopeOwner, not through these fields.
        /// </summary>
        private ContainerBuilder _builder;

        private ILifetimeScope _newScope;

        /// <summary>
        /// Content retain handles. FreeToken disposes a handle and nulls the field, so releasing an
        /// already released handle does nothing.
        /// </summary>
        protected IDisposable _slotPopupsRetainToken;
        protected IDisposable _lobbyPopupsRetainToken;

        /// <summary>
        /// Completed by the SlotLoadingRequested event subscribed in OnInitialize; OnStart awaits
        /// it, so no loading begins before that event arrives.
        /// </summary>
        private readonly TaskCompletionSource _taskCompletionSourceForStart = new TaskCompletionSource();

        /// <summary>
        /// Event bus subscriptions, all disposed in OnDispose.
        /// </summary>
        private readonly List<IDisposable> _subscriptionTokens = new List<IDisposable>();


        /// <summary>
        /// Only stores dependencies; no work starts until OnStart.
        /// </summary>
        public SlotCompositeRootController(
            ILifetimeScope authScope,
            Evtero.Game game,
            GamesRepositoryStorage gamesRepositoryStorage,
            IGameIconViewModelBuilder gameIconViewModelBuilder,
            UIFactory uiFactory, IGameIconProvider gameIconProvider, OfflineModeOptions standMode,
            RemoteGameAssetsManager remoteGameAssetsManager,
            RemoteResourceManagerStrategy remoteResourceManagerStrategy,
            RemoteResourceDownloadQueue<int, RemoteResource> remoteResourceDownloadQueue,
            RemoteResourceDownloadQueue<string, RemoteAssetsPackage> remoteAssetsDownloadQueue,
            IEventBusService eventBusService,
            PostLoginRoutingStrategy postLoginRoutingStrategy, 
            ControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            IContentProvider contentProvider,
            ISlimArenaRedirector slimArenaRedirector,
            GameScopeOwner scopeOwner,
            RenvatraAnalytics analytics)
        {
            _authScope = authScope;
            _game = game;
            _standMode = standMode;
            _gamesRepositoryStorage = gamesRepositoryStorage;
            _remoteGameAssetsManager = remoteGameAssetsManager;
            _remoteResourceManagerStrategy = remoteResourceManagerStrategy;
            _remoteResourceDownloadQueue = remoteResourceDownloadQueue;
            _remoteAssetsDownloadQueue = remoteAssetsDownloadQueue;
            _gameIconViewModelBuilder = gameIconViewModelBuilder;
            _gameIconProvider = gameIconProvider;
            _uiFactory = uiFactory;
            _contentProvider = contentProvider;
            _postLoginRoutingStrategy = postLoginRoutingStrategy;
            _eventBusService = eventBusService;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _slimArenaRedirector = slimArenaRedirector;
            _scopeOwner = scopeOwner;
            _analytics = analytics;
        }

        /// <summary>
        /// Starts the first load. The ArenaLoadController is built through
        /// AsyncOps.TryOnBackgroundThread under StopToken. If that operation does not complete,
        /// nothing is added and the flow ends here. Otherwise the load controller is attached and
        /// its result goes to ProcessLoadResult.
        /// </summary>
        private async void RunFlow()
        {
            // The tracked period ends when this block exits, which includes the awaited controller
            // construction.
            using (LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.SlotCompositeRootControllerRunFlow))
            {
                // The same job object is given to the load controller and passed on to
                // ProcessLoadResult, so later steps see what the load wrote into it, such as
                // Bottom.
                var job = _authScope.Resolve<ArenaLoadJob>();

                var operationLoadResult = await AsyncOps.TryOnBackgroundThread(() =>
                {
                    return _controllerFactory.CreateEx<LoadController>(_authScope)
                        .Set(c => c.Job = job)
                        .WithCanvas(Canvas)
                        .Build();
                }, StopToken);

                if (operationLoadResult.IsCompleted)
                {
                    var loadController = operationLoadResult.Result;
                    AddController(loadController);
                    this.WaitForResult(loadController.Result, job, ProcessLoadResult);
                }
            }
        }
        
        /// <summary>
        /// Shows an overlay, builds the slot controller and runs releaseAction, which removes the
        /// previous screen and disposes the old game scope. With
        /// removeControllerBeforeSlotRootController true, as in FromGameToGame, the old game is
        /// released before the new one is built. With false, as in AfterDownload and
        /// FromArenaToGame, the previous screen stays attached until the new slot controller
        /// exists. If creation throws, releaseAction runs only when it was already called first.
        /// </summary>
        private async Task<SlotRootController> CreateAndAddSlotRootController(
            GameModel gameInfo, 
            long contestId, 
            ArenaRoom room,
            Action releaseAction,
            bool removeControllerBeforeSlotRootController = false)     
        {
            // AfterDownload passes null, so the game falls back to the lobby model chosen by
            // _standMode.GameId.
            var info = gameInfo ?? GetGameModel();
            var overlay = _overlayFactory.Show(this.ViewContext);

            SlotRootController controller;
            if (removeControllerBeforeSlotRootController)
            {
                releaseAction();
                controller = await CreateSlotRootController(contestId, room, info, overlay);
            }
            else
            {  
                controller = await CreateSlotRootController(contestId, room, info, overlay);
                releaseAction();
            }
 
            AddController(controller);
            // The balance-restore and win-monitor controllers are added after the slot controller,
            // once per game.
            AddControllers();
            
            return controller;
        }

        /// <summary>
        /// Builds the slot controller in _scopeOwner.GameScope, which callers switch to a new scope
        /// just before this call. ContestId is -1 when the game is entered from the login route.
        /// Errors are logged and rethrown, and the finally block disposes the overlay on both
        /// success and failure.
        /// </summary>
        private async Task<SlotRootController> CreateSlotRootController(long contestId, ArenaRoom room, GameModel info, IDisposable overlay)
        {
            try
            {
                return await _controllerFactory.CreateEx<SlotRootController>(_scopeOwner.GameScope)
                    .Set(c => c.GameInfo = info)
                    .Set(c => c.ContestId = contestId)
                    .Set(c => c.Room = room)
                    .Set(c => c.SetScope(-1))
                    .Set(c => c.IsW4 = false) 
                    .WithCanvas(Canvas)
                    .BuildAsync();
            }
            catch (Exception e)
            {
                Log.Error("Exception during SlotRootController creation: " + e.Message);
                throw;
            }
            finally
            {
                overlay.Dispose();
            }
        }

        protected override void OnInitialize()
        {
            // Completes the start gate the first time SlotLoadingRequested is published on the
            // StartStopSlot channel.
            _subscriptionTokens.Add(_eventBusService.SubscribeSimple("StartStopSlot", "SlotLoadingRequested", () => 
            {
                _taskCompletionSourceForStart.SetResult();
            }));
        }

        /// <summary>
        /// Logs a loading step, then waits for the start gate before RunFlow. Because the method is
        /// async void, a controller stopped before the event still leaves this continuation
        /// pending.
        /// </summary>
        protected override async void OnStart()
        {
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.LoadingStepEvent(nameof(SlotCompositeRootController)));
            await _taskCompletionSourceForStart.Task;
            
            RunFlow();
        }

        protected override void OnStop()
        {
        }

        /// <summary>
        /// Disposes the subscriptions, the current game scope and both popup retain tokens.
        /// </summary>
        protected override void OnDispose()
        {
            _subscriptionTokens.DisposeAll();
            _scopeOwner.Dispose();
            FreeToken(ref _lobbyPopupsRetainToken);
            FreeToken(ref _slotPopupsRetainToken);
        }

        /// <summary>
        /// Passing the field by ref lets the null assignment reach the caller's field, so later
        /// calls on the same token skip Dispose.
        /// </summary>
        private static void FreeToken(ref IDisposable token)
        {
            if (token != null)
            {
                token.Dispose();
                token = null;
            }
        }

        /// <summary>
        /// Opens a child scope of the authenticated scope, tagged "Game". ContainerBuilder.Update
        /// then registers that scope inside its own registry as ILifetimeScope and
        /// IComponentContext. The returned scope is always handed straight to SwitchGameScope.
        /// </summary>
        private ILifetimeScope StartNewScope() 
        {
            _newScope = _authScope.BeginLifetimeScope("Game");

            Log.Info($"Scope started. Tag:{_newScope.Tag}. Hash:{((Object) _newScope).GetHashCode()}. ParentTag:{_authScope.Tag}. ParentHash:{((Object) _authScope).GetHashCode()}");

            _builder = new ContainerBuilder();
            _builder.RegisterInstance(_newScope).As<ILifetimeScope>().As<IComponentContext>();
            _builder.Update(_newScope.ComponentRegistry);

            return _newScope;
        }

        /// <summary>
        /// Asset packages only count for the currently selected game. A package that maps to
        /// resource id 0 or below, or to another game, is ignored. So is a partial finish: if game
        /// 42 has two packages and only the first is done, progress is below 1f and nothing
        /// happens. When the last one finishes, progress equals 1f exactly and AfterDownload runs.
        /// </summary>
        private void OnRemoteAssetsDownloaded(string id)
        {
            var resourceId = _remoteGameAssetsManager.GetResourceIdByPackage(id);
            if (resourceId > 0 && resourceId == GetGameModel().ResourceId)
            {
                if (_remoteGameAssetsManager.GetDownloadProgress(resourceId).Equals(1f))
                {
                    AfterDownload();
                }
            }
        }

        /// <summary>
        /// A finished resource download continues the flow only when it belongs to the selected
        /// game.
        /// </summary>
        private void OnRemoteResourceDownloaded(int resourceId)
        {
            if (resourceId != GetGameModel().ResourceId) return;
            AfterDownload();
        }

        /// <summary>
        /// Looked up again on each call, so it follows changes to _standMode.GameId.
        /// Enumerable.First throws InvalidOperationException when no lobby model has that resource
        /// id.
        /// </summary>
        private GameModel GetGameModel()
        {
            return _gamesRepositoryStorage.GameModels["lobby"].Where(i => i.ResourceId == _standMode.GameId).First();
        }

        /// <summary>
        /// Builds a game icon for the selected game and adds it to the canvas. It is positioned at
        /// two icon widths across and one icon height down; a 100 by 80 icon lands at (200, 80).
        /// </summary>
        private void ShowSlotPreloader() 
        {
            _gameIconViewModel = _gameIconViewModelBuilder.Build(GetGameModel());

            _iconGamePreloader = new GameIconNode(_game, _uiFactory, _gameIconProvider);
            _iconGamePreloader.TransformModel.Position =
                new Vector2D
                (
                    _iconGamePreloader.BoundingRect.Width * 2,
                    _iconGamePreloader.BoundingRect.Height
                );
            _iconGamePreloader.SetData(_gameIconViewModel);

            Canvas.AddChild(_iconGamePreloader);
        }

        /// <summary>
        /// Records the load result and subscribes to both download queues before checking status.
        /// An embedded or already downloaded game goes straight to AfterDownload. Otherwise the
        /// download is started or reprioritised, and AfterDownload is left to the download
        /// handlers.
        /// </summary>
        private async Task ShowSlot(LoadResult result, bool showSlotPreloader = true)
        {
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.LoadingStepEvent($"{nameof(SlotCompositeRootController)} -> {nameof(ShowSlot)}"));
            
            _resultFromLobby = result;
            
            _remoteResourceDownloadQueue.Downloaded += OnRemoteResourceDownloaded;
            _remoteAssetsDownloadQueue.Downloaded += OnRemoteAssetsDownloaded;

            var gameModel = GetGameModel();
            var status = _remoteResourceManagerStrategy.GetStatus(gameModel.ResourceId, gameModel.ResourceVersion);
            if (!gameModel.IsEmbedded && !status.IsDownloaded)
            {
                if (showSlotPreloader)
                {
                    ShowSlotPreloader();
                }

                await _remoteResourceManagerStrategy.DownloadOrPrioritize(gameModel, true);
            }
            else
            {
                AfterDownload();
            }
        }

        /// <summary>
        /// Game-to-game switch. The monitor controllers are removed first, a new game scope
        /// replaces the old one, and the release action that detaches the finished game and
        /// disposes its scope runs before the new slot controller is built.
        /// </summary>
        private async Task FromGameToGame(SwitchToGameResult result)
        {
            RemoveControllers();

            var oldScope = _scopeOwner.SwitchGameScope(StartNewScope(), nameof(FromGameToGame));
            Action releaseAction = () =>
            {
                if (result.Controller.Parent != null)
                {
                    RemoveController(result.Controller);
                }

                oldScope.DisposeIfNotNull();
            };

            // The next game's model decides the room: classic-room games get Classic, all others
            // MegaRoom.
            var team = result.Event.GameModel.IsClassicRoom ? ArenaRoom.Classic : ArenaRoom.MegaRoom;
            var slotController = await CreateAndAddSlotRootController(result.Event.GameModel, result.Event.ContestId, team, releaseAction, removeControllerBeforeSlotRootController: true);
            this.WaitForResult<ResultBase>(slotController.GameResult, ProcessGameResult);
        }

        /// <summary>
        /// Reached either directly from ShowSlot or from a download handler. Unsubscribing first
        /// stops later download events from running it a second time.
        /// </summary>
        private async void AfterDownload()
        {
            _remoteResourceDownloadQueue.Downloaded -= OnRemoteResourceDownloaded;
            _remoteAssetsDownloadQueue.Downloaded -= OnRemoteAssetsDownloaded;

            // The new game scope and the slot popups are taken before the thread switch.
            var oldScope = _scopeOwner.SwitchGameScope(StartNewScope(), nameof(AfterDownload));
            _slotPopupsRetainToken = _contentProvider.Get("Popups/SlotPopups");

            // Resumes on the game's thread environment before touching controllers, since the
            // download event may arrive elsewhere.
            await _game.GameThreadEnvironment.To();

            // If this controller died while switching threads, the old scope is still disposed so
            // it is not left behind.
            if (!IsControllerAlive) { oldScope.DisposeIfNotNull(); return; }

            Action releaseAction = () =>
            {
                if (_resultFromLobby.Controller.Parent != null)
                {
                    RemoveController(_resultFromLobby.Controller);
                }

                oldScope.DisposeIfNotNull();
            };
            
            // No explicit game model and contest -1; the room is always MegaRoom on this
            // login-to-slot route.
            var slotController = await CreateAndAddSlotRootController(null, -1, ArenaRoom.MegaRoom, releaseAction);
            
            // The lobby popups are released only after the slot controller is in place; on this
            // route the token is usually already null.
            FreeToken(ref _lobbyPopupsRetainToken);
            this.WaitForResult<ResultBase>(slotController.GameResult, ProcessGameResult);
        }

        /// <summary>
        /// Arena-to-game switch. A new game scope and slot popups are taken, the arena controller
        /// stays attached until the slot controller is built, and then lobby popups are released.
        /// </summary>
        private async Task FromArenaToGame(ArenaControllerResults.OpenGameResult result)
        {   
            var oldScope = _scopeOwner.SwitchGameScope(StartNewScope(), nameof(FromArenaToGame));
            _slotPopupsRetainToken = _contentProvider.Get("Popups/SlotPopups");

            Action releaseAction = () =>
            {
                if (result.Controller.Parent != null)
                {
                    RemoveController(result.Controller);
                }

                oldScope.DisposeIfNotNull();
            };
            
            // GameFromRoom is cast by value onto the contracts ArenaRoom enum.
            var team = (ArenaRoom)result.GameFromRoom;
            var slotController = await CreateAndAddSlotRootController(result.Event.GameModel, result.Event.ContestId, team, releaseAction);
            
            FreeToken(ref _lobbyPopupsRetainToken);
            this.WaitForResult<ResultBase>(slotController.GameResult, ProcessGameResult);
        }

        /// <summary>
        /// Created without a scope and bound to this controller's ViewContext; the field keeps the
        /// instance so RemoveControllers can detach it later.
        /// </summary>
        private void AddTournamaniaWinMonitorController()
        {
            _tournamaniaWinMonitorController = _controllerFactory.CreateEx<TournamaniaWinMonitorController>(null)
                .WithContext(ViewContext)
                .Build();

            Log.Debug(LogCategory.Application | LogCategory.Init, "InitTournamaniaWinMonitorController lobby controller");
            AddController(_tournamaniaWinMonitorController);
        }

        private void InitRestoreYourBalance()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init RestoreYourBalanceMachineTriggerController lobby controller");
            _restoreYourBalanceController = _controllerFactory.CreateEx<RestoreYourBalanceMachineTriggerController>(null)
                .WithContext(ViewContext)
                .Build();
            
            AddController(_restoreYourBalanceController);
        }
        
        private void AddControllers()
        {
            InitRestoreYourBalance();
            AddTournamaniaWinMonitorController();
        }
        
        /// <summary>
        /// Detaches both per-game controllers; the fields still point to them until AddControllers
        /// replaces them.
        /// </summary>
        private void RemoveControllers()
        {
            RemoveController(_tournamaniaWinMonitorController);
            RemoveController(_restoreYourBalanceController);
        }

        /// <summary>
        /// Game-to-arena switch. The loading screen is built with roomToRoom false, so it shows no
        /// text. After the alive check, RemoveAndAdd swaps the game controller for the loading
        /// screen, and only then are the game scope and slot popups released. The original
        /// BackToArenaResult is passed on to OpenArenaAfterLoading.
        /// </summary>
        private async Task FromGameToArena(BackToArenaResult result)    
        {
            RemoveControllers();
            _standMode.On = false;

            var job = _authScope.Resolve<ArenaLoadJob>();
            
            var loadingController = await PrepareLoadingController(job, result.Room, roomToRoom: false);

            if (!IsControllerAlive) return;

            RemoveAndAdd(result.Controller, loadingController); 
            _scopeOwner.Dispose();
            FreeToken(ref _slotPopupsRetainToken);
            
            this.WaitForResult(loadingController.Result, result, job, OpenArenaAfterLoading, Log);
        }

        /// <summary>
        /// Opens the full arena after login. If job.Bottom is null it logs and stops, leaving the
        /// load controller attached. Otherwise it retains lobby popups, builds the arena for
        /// MegaRoom with Login as source and awaits PostInitialize. The swap from load controller
        /// to arena is marshalled onto the captured synchronization context.
        /// </summary>
        private async Task ShowLobby(LoadResult result, ArenaLoadJob job)
        {
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.LoadingStepEvent($"{nameof(SlotCompositeRootController)} -> {nameof(ShowLobby)}"));

            if (job.Bottom == null)
            {
                Log.Info("ArenaLoadJob.Bottom is null in AuthenticatedRootController.OpenArenaAfterLoadingSuccess");
                return;
            }

            _lobbyPopupsRetainToken = _contentProvider.Get("Popups/LobbyPopups");
            Log.Info($"Run WaitForResult in {nameof(SlotCompositeRootController)}.{nameof(ShowLobby)}");
            var arenaController = await _controllerFactory.CreateEx<FaceliftArenaController>(_authScope)
                .WithCanvas(Canvas)
                .Set(c => c.UserCameFromSource = ArenaNavigationSource.Login)
                .Set(c => c.Room = ArenaRoom.MegaRoom)
                .Set(c => c.LoadJob = job)
                .BuildAsync();

            await arenaController.PostInitialize();

            if (!IsControllerAlive) return;

            SynchronizationContext.Current.MarshalAsync(() =>
            {
                RemoveAndAdd(result.Controller, arenaController);
            });
            this.WaitForResult(arenaController.CompleteTask, OnArenaCompleted);
        }

        /// <summary>
        /// Slim arena path. Unlike the full arena path, the game controller is removed before the
        /// slim arena is built, and no loading screen is shown in between.
        /// </summary>
        private async Task FromGameToSlimArena(BackToArenaResult result)
        {
            RemoveControllers();
            
            RemoveController(result.Controller);
            _scopeOwner.Dispose();
            FreeToken(ref _slotPopupsRetainToken);
            
            var controller = await _controllerFactory.CreateEx<SlimArenaController>(_authScope)
                .Set(c => c.ArenaDestination = result.Destination)
                .WithCanvas(Canvas)
                .BuildAsync();

            AddController(controller);
            
            Log.Info($"Run OnArenaCompleted in {nameof(SlotCompositeRootController)}.{nameof(FromGameToSlimArena)}");
            this.WaitForResult(controller.CompleteTask, OnArenaCompleted);
        }

        /// <summary>
        /// Both arena variants report through here: opening a game or opening a room; any other
        /// result throws NotSupportedException.
        /// </summary>
        private Task OnArenaCompleted(ArenaControllerResults.ResultBase arenaResult)
        {
            if (arenaResult is ArenaControllerResults.OpenGameResult gameResult)
            {
                return FromArenaToGame(gameResult);
            }

            if (arenaResult is ArenaControllerResults.OpenRoomResult roomResult)
            {
                return FromArenaToRoom(roomResult);
            }

            throw new NotSupportedException("Arena completed with unknown result");
        }

        /// <summary>
        /// Room change inside the arena. A loading screen is built with roomToRoom true and swapped
        /// in for the arena, and its result goes to OpenRoomAfterLoading.
        /// </summary>
        private async Task FromArenaToRoom(ArenaControllerResults.OpenRoomResult result)
        {
            var job = _authScope.Resolve<ArenaLoadJob>();
            var loadingController = await PrepareLoadingController(job, (ArenaRoom)result.Room, roomToRoom: true);

            RemoveAndAdd(result.Controller, loadingController); 

            this.WaitForResult(loadingController.Result, result, job, OpenRoomAfterLoading, Log);
        }

        /// <summary>
        /// The loading screen shows text only for a room-to-room move into MegaRoom. MegaRoom with
        /// roomToRoom true gives true; FromGameToArena passes false, so it never shows text. The
        /// room is cast by value onto the arena's own ArenaRoom enum.
        /// </summary>
        private Task<ArenaLoadingController> PrepareLoadingController(ArenaLoadJob job, ArenaRoom room, bool roomToRoom)
        {
            return _controllerFactory.CreateEx<ArenaLoadingController>(_authScope)
                .Set(c => c.Job = job)
                .Set(c => c.Room = (BRITEVEX.Arena.Arena.Arena.ArenaRoom)room)
                .Set(c => c.ShowText = room == ArenaRoom.MegaRoom && roomToRoom)
                .WithCanvas(Canvas)
                .BuildAsync();
        }
        
        /// <summary>
        /// ClassicRoomInfoError still opens the arena, but OpenRoomAfterLoadingSuccess then uses
        /// MegaRoom instead of the requested room.
        /// </summary>
        private Task OpenRoomAfterLoading(LoadResult reloadResult, ArenaControllerResults.OpenRoomResult result, ArenaLoadJob job)
        {
            switch (reloadResult.Result)
            {
                case LoadingResult.Success:
                case LoadingResult.ClassicRoomInfoError:
                    return OpenRoomAfterLoadingSuccess(reloadResult, result, job);
                case LoadingResult.Disposed:
                    return DisposedFallback();
                default:
                    return FallbackToLogin(reloadResult.Result);
            }
        }
        
        /// <summary>
        /// Ends the root controller as Disposed with the sign-in screen mode and no login mode.
        /// </summary>
        private Task DisposedFallback()
        {
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.LoadingStepEvent($"{nameof(SlotCompositeRootController)} -> {nameof(DisposedFallback)}"));
            
            Complete(new AuthenticatedRootResult(
                this,
                AuthenticatedRootResult.CompleteResult.Disposed,
                LoginMode.None,
                LoginScreenMode.SignIn,
                null,
                null
                ));

            return TaskUtils.CompletedTask;
        }
        
        /// <summary>
        /// Maps the load error to a login screen mode. UnknownError gives NoConnection and
        /// ForceUpdateError gives ForceUpdate. Anything else gives Maintenance, including
        /// ResourcesError when it arrives through OpenRoomAfterLoading or OpenArenaAfterLoading,
        /// which have no separate case for it.
        /// </summary>
        private Task FallbackToLogin(LoadingResult result)
        {
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.LoadingStepEvent($"{nameof(SlotCompositeRootController)} -> {nameof(FallbackToLogin)}"));
            
            var loginMode = result == LoadingResult.UnknownError
                ? LoginScreenMode.NoConnection
                : result == LoadingResult.ForceUpdateError
                    ? LoginScreenMode.ForceUpdate
                    : LoginScreenMode.Maintenance;

            Complete(new AuthenticatedRootResult(
                this,
                AuthenticatedRootResult.CompleteResult.ErrorFallback,
                LoginMode.None,
                loginMode,
                null,
                null));

            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Handles the slot game's result. For a return to the arena, the redirector decides
        /// between slim and full arena, and the alive check after that await prevents building
        /// screens for a dead controller. A switch result moves straight to another game; anything
        /// else throws.
        /// </summary>
        private async Task ProcessGameResult(ResultBase arenaResult)
        {
            if (arenaResult is BackToArenaResult backResult)
            {
                var isSlimArenaAvailable = await _slimArenaRedirector.IsNeedToRedirectToSlimArena(backResult.Destination);
                
                if (!IsControllerAlive) return;
                
                if (isSlimArenaAvailable)
                {
                    await FromGameToSlimArena(backResult);
                    return;
                }
                
                await FromGameToArena((BackToArenaResult) arenaResult);
            }
            else if (arenaResult is SwitchToGameResult switchToGameResult)
            {
                await FromGameToGame(switchToGameResult);
            }
            else
            {
                throw new NotSupportedException("Game completed with unknown result");
            }
        }

        /// <summary>
        /// After a successful login load, routing decides the first screen. For a slot target,
        /// stand mode is enabled with the target id so GetGameModel and the download handlers pick
        /// that game.
        /// </summary>
        protected virtual async Task FromLoginToLobby(LoadResult result, ArenaLoadJob job)
        {
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.LoadingStepEvent($"{nameof(SlotCompositeRootController)} -> {nameof(FromLoginToLobby)}"));
            
            var routingModel = await _postLoginRoutingStrategy.GetRoutingModel(StopToken);
            
            if (!IsControllerAlive) return;
            
            if (routingModel.RoutingTarget == PostLoginRoutingTarget.Slot)
            {
                _standMode.On = true;
                _standMode.GameId = routingModel.TargetSlotId;
                await ShowSlot(result, routingModel.ShowSlotPreloader);
            }
            else
            {
                await ShowLobby(result, job);
            }
        }

        /// <summary>
        /// ResourcesError is handled separately only here.
        /// </summary>
        private Task ProcessLoadResult(LoadResult result, ArenaLoadJob job)
        {
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.LoadingStepEvent($"{nameof(SlotCompositeRootController)} -> {nameof(ProcessLoadResult)}"));

            switch (result.Result)
            {
                case LoadingResult.Success:
                    return FromLoginToLobby(result, job);
                case LoadingResult.Disposed:
                    return DisposedFallback();
                case LoadingResult.ResourcesError:
                    return ResourcesErrorFallback();
                default:
                    return FallbackToLogin(result.Result);
            }
        }
        
        /// <summary>
        /// Ends the root controller with ResourceError and the sign-in screen mode.
        /// </summary>
        private Task ResourcesErrorFallback()
        {
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.LoadingStepEvent($"{nameof(SlotCompositeRootController)} -> {nameof(ResourcesErrorFallback)}"));

            Complete(new AuthenticatedRootResult(
                this,
                AuthenticatedRootResult.CompleteResult.ResourceError,
                LoginMode.None,
                LoginScreenMode.SignIn,
                null,
                null
            ));

            return TaskUtils.CompletedTask;
        }
        
        /// <summary>
        /// Builds the arena after a room reload, with Arena as source. The requested room is used
        /// only on full success; on ClassicRoomInfoError it falls back to MegaRoom. A null
        /// job.Bottom logs and stops, leaving the loading screen attached.
        /// </summary>
        private async Task OpenRoomAfterLoadingSuccess(LoadResult reloadResult, ArenaControllerResults.OpenRoomResult result, ArenaLoadJob job)
        {
            if (job.Bottom == null)
            {
                Log.Info("ArenaLoadJob.Bottom is null in AuthenticatedRootController.OpenArenaAfterLoadingSuccess");
                return;
            }

            Log.Info($"Run WaitForResult in {nameof(SlotCompositeRootController)}.{nameof(OpenRoomAfterLoadingSuccess)}");
            var arenaController = await _controllerFactory.CreateEx<FaceliftArenaController>(_authScope)
                .WithCanvas(Canvas)
                .Set(c =>c.UserCameFromSource = ArenaNavigationSource.Arena)
                .Set(c => c.Room = reloadResult.Result == LoadingResult.Success ? (ArenaRoom)result.Room : ArenaRoom.MegaRoom)
                .Set(c => c.LoadJob = job)
                .BuildAsync();

            await arenaController.PostInitialize();

            RemoveAndAdd(reloadResult.Controller, arenaController);
            this.WaitForResult(arenaController.CompleteTask, OnArenaCompleted);
        }

        /// <summary>
        /// Success and ClassicRoomInfoError both open the arena; Disposed and the remaining errors
        /// end the root controller.
        /// </summary>
        protected virtual Task OpenArenaAfterLoading(LoadResult reloadResult, BackToArenaResult result, ArenaLoadJob job)
        {
            switch (reloadResult.Result)
            {
                case LoadingResult.Success:
                case LoadingResult.ClassicRoomInfoError:
                    return OpenArenaAfterLoadingSuccess(reloadResult, result, job);
                case LoadingResult.Disposed:
                    return DisposedFallback();
                default:
                    return FallbackToLogin(reloadResult.Result);
            }
        }

        /// <summary>
        /// Builds the arena after leaving a game, with Game as source. The destination and free
        /// spin count are carried over from the game's result, and lobby popups are retained before
        /// the build. The room from the result is used only on full success; on
        /// ClassicRoomInfoError it falls back to MegaRoom.
        /// </summary>
        private async Task OpenArenaAfterLoadingSuccess(LoadResult reloadResult, BackToArenaResult result, ArenaLoadJob job)
        {
            if (job.Bottom == null)
            {
                Log.Info("ArenaLoadJob.Bottom is null in AuthenticatedRootController.OpenArenaAfterLoadingSuccess");
                return;
            }

            _lobbyPopupsRetainToken = _contentProvider.Get("Popups/LobbyPopups");
            Log.Info($"Run WaitForResult in {nameof(SlotCompositeRootController)}.{nameof(OpenArenaAfterLoadingSuccess)}");
            var arenaController = await _controllerFactory.CreateEx<FaceliftArenaController>(_authScope)
                .WithCanvas(Canvas)
                .Set(c => c.UserCameFromSource = ArenaNavigationSource.Game)
                .Set(c => c.Destination = result.Destination)
                .Set(c => c.FreeSpinsAmount = result.FreeSpinsCount)
                .Set(c => c.Room = reloadResult.Result == LoadingResult.Success ? result.Room : ArenaRoom.MegaRoom)
                .Set(c => c.LoadJob = job)
                .BuildAsync();
            
            await arenaController.PostInitialize();
            
            RemoveAndAdd(reloadResult.Controller, arenaController);
            this.WaitForResult(arenaController.CompleteTask, OnArenaCompleted);
        }
    }
}
