/*
 * Runs the lobby arena screen for one room. It builds the room's grid of game icons from a
 * room-specific model builder, puts the panel on the arena canvas, and adds child controllers for
 * banners, auto-launch, networking indication, linked jackpots and icon helpers. Setup runs in two
 * stages: OnInitialize starts an async step that may refresh sloto club machines, and only after
 * that does PostInitialize build the model and panel, so later calls need the panel to exist.
 * Clicks, long taps, banner changes, playlist messages and favorites removals all end in either
 * launching a game through a GameLaunchController or rebuilding the grid through UpdateArenaModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Core.Controllers.Infra.Events;
using Core.ControllerSupport;
using EventBus;
using EventBus.Extensions;
using EventBus.Extensions.Proxies;
using EventBus.Extensions.RemoteApi;
using Evtero;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Arena.Arena.Commands;
using BRITEVEX.Arena.Arena.Arena.Facelift;
using BRITEVEX.Arena.Arena.Banner;
using BRITEVEX.Arena.Arena.Banner.View;
using BRITEVEX.Arena.Arena.Events;
using BRITEVEX.Arena.Arena.Favorites;
using BRITEVEX.Arena.Arena.Favorites.Commands;
using BRITEVEX.Arena.Arena.GameIconAssistant;
using BRITEVEX.Arena.Arena.LinkedJackpot;
using BRITEVEX.Arena.Arena.LinkedJackpot.Helpers;
using BRITEVEX.Arena.Arena.ModelBuilder;
using BRITEVEX.Arena.Backgrounds;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Games.API.Extensions;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Games.API.Service;
using BRITEVEX.InApp.API.Model;
using SM.MachinePlaylists.API.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using XLog;
using GameIconViewModel = BRITEVEX.Games.API.Model.GameIconViewModel;
using GameModel = BRITEVEX.Games.API.Model.GameModel;

namespace BRITEVEX.Arena.Arena.Arena
{
    public class ArenaGamesController : UIControllerBase, ICommandFactoryAware
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ArenaGamesController));

        /// <summary>
        /// Constructor input for the controller, copied into readonly fields so the room,
        /// navigation data and canvas stay fixed for its lifetime.
        /// </summary>
        public class Parameters
        {
            public readonly ContainerNode ArenaCanvas;
            public readonly bool IsVipLobby;
            public readonly BRITEVEX.Contracts.Arena.ArenaRoom ArenaRoom;
            public readonly ArenaNavigationSource ArenaNavigationSource;
            public readonly ArenaNavigationType ArenaNavigationType;
            public Parameters(ContainerNode arenaCanvas, bool isVipLobby, BRITEVEX.Contracts.Arena.ArenaRoom arenaRoom,
                    ArenaNavigationSource arenaNavigationSource, ArenaNavigationType arenaNavigationType)
            {
                ArenaCanvas = arenaCanvas;
                IsVipLobby = isVipLobby;
                ArenaRoom = arenaRoom;
                ArenaNavigationSource = arenaNavigationSource;
                ArenaNavigationType = arenaNavigationType;
            }
        }

        /// <summary>
        /// Set in OnInitialize and finishes only after PostInitialize has run, so callers that need
        /// the panel, banner controller or game list can await it.
        /// </summary>
        public Task PostInitializeTask;

        /// <summary>
        /// Together with the room, it selects which model builder the constructor asks the factory
        /// for.
        /// </summary>
        protected readonly ArenaNavigationType _arenaNavigationType;
        private readonly GameSession _gameSession;
        private readonly IArenaModelBuilder _arenaModelBuilder;
        private readonly IGamerSettings _gamerSettings;
        private readonly RenvatraAnalytics _renvatraAnalytics;
        private readonly IControllerFactory _controllerFactory;
        private readonly ArenaNavigationSource _arenaNavigationSource;
        private readonly BRITEVEX.Contracts.Arena.ArenaRoom _arenaRoom;
        private readonly bool _isVipLobby;
        private readonly ContainerNode _arenaCanvas;
        private readonly ICommandFactory _commandFactory;
        private readonly LobbyBackgroundProvider _lobbyBackgroundProvider;
        private readonly IMachinesService _machinesService;
        private readonly ILastPlayedGamesStorage _lastPlayedGamesStorage;
        private readonly IGameIconViewModelBuilder _gameIconViewModelBuilder;

        /// <summary>
        /// Created in InitBanner during PostInitialize, so members that use it, such as
        /// ScrollToGameOnStart and OnStart, need post-initialization to have finished.
        /// </summary>
        private LobbyBannersController _lobbyBannerController;

        /// <summary>
        /// Null until CreateArenaPanel runs in PostInitialize.
        /// </summary>
        private FaceliftArenaPanel _arenaPanel;
        /// <summary>
        /// Only assigned through SetTouchHook; ScrollAndLaunchGameAsync calls Cancel on it, so the
        /// hook must be set before that path runs.
        /// </summary>
        private TouchHook _arenaTouchHook;
        private FadeNode _arenaFade;

        /// <summary>
        /// Holds a launch requested before the banners were ready; it is read once the banner
        /// controller reports that its update is complete.
        /// </summary>
        private GameLaunchParameters _gameLaunchParameters;
        private AutoLaunchGameController _autoLaunchGameController;
        private ILinkedJackpotHelper _linkedJackpotHelper;

        public IGameIconViewModelBuilder GameIconViewModelBuilder => _gameIconViewModelBuilder;
        public ICommandFactory CommandFactory => _commandFactory;

        /// <summary>
        /// Game icons taken from the model builder's Games list at PostInitialize; RemoveGame
        /// deletes entries and OnDispose empties it.
        /// </summary>
        protected List<GameIconViewModel> Games => _games;
        private readonly List<GameIconViewModel> _games = new List<GameIconViewModel>();
        /// <summary>
        /// Favorites-room dummy icons that currently carry the HandleDummyIconClicked handler, kept
        /// so the handler can be detached before each rebuild.
        /// </summary>
        private readonly List<GameIconViewModel> _favoriteGameDummies = new List<GameIconViewModel>();

        private readonly GenericCommandProxy _commandProxy;
        private readonly IEventBusService _eventBusService;
        /// <summary>
        /// Event bus subscriptions made in OnStart and AddMachinePlaylists, disposed together in
        /// OnDispose.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public ArenaGamesController(Parameters parameters, IUIFactory uiFactory, IOverlayFactory overlayFactory,
                GameSession gameSession, IGamerSettings gamerSettings, RenvatraAnalytics renvatraAnalytics, IControllerFactory controllerFactory,
                ICommandFactory commandFactory, IArenaModelBuilderFactory arenaModelBuilderFactory, LobbyBackgroundProvider lobbyBackgroundProvider, IMachinesService machinesService, ILastPlayedGamesStorage lastPlayedGamesStorage, GenericCommandProxy commandProxy, IEventBusService eventBusService) : base(uiFactory, overlayFactory)
        {
            _gameSession = gameSession;
            _gamerSettings = gamerSettings;
            _renvatraAnalytics = renvatraAnalytics;
            _controllerFactory = controllerFactory;
            _commandFactory = commandFactory;
            _lobbyBackgroundProvider = lobbyBackgroundProvider;
            _machinesService = machinesService;
            _isVipLobby = parameters.IsVipLobby;
            _arenaRoom = parameters.ArenaRoom;
            _arenaNavigationSource = parameters.ArenaNavigationSource;
            _arenaNavigationType = parameters.ArenaNavigationType;
            _arenaCanvas = parameters.ArenaCanvas;
            // The model builder is fixed per room and navigation type here, and its icon builder
            // is reused for banners and playlists as extra vertical items.
            _arenaModelBuilder = arenaModelBuilderFactory.GetArenaModelBuilderForRoom(_arenaRoom, _arenaNavigationType);
            _gameIconViewModelBuilder = _arenaModelBuilder.GameIconViewModelBuilder;
            _lastPlayedGamesStorage = lastPlayedGamesStorage;

            _commandProxy = commandProxy;
            _eventBusService = eventBusService;
        }

        #region Life cycle
        public void SetTouchHook(TouchHook touchHook)
        {
            _arenaTouchHook = touchHook;
        }

        /// <summary>
        /// Adds a fade node over the panel below the top height pixels of the projection; for
        /// example a projection of (0, 0, 100, 500) with height 120 gives a fade rectangle of (0,
        /// 120, 100, 380).
        /// </summary>
        public void ShowArenaFade(RectangleF projection, int height, float fade)
        {
            _arenaFade = new FadeNode(_arenaPanel.Game, fade);

            _arenaFade.FadeRectangle = new RectangleF(projection.X, projection.Y + height, projection.Width, projection.Height - height);
            _arenaPanel.AddChild(_arenaFade);
        }

        /// <summary>
        /// Removes only the node made by the latest ShowArenaFade call, since each call replaces
        /// the stored reference.
        /// </summary>
        public void HideArenaFade()
        {
            _arenaPanel.RemoveChild(_arenaFade);
        }

        /// <summary>
        /// When progress is switched back on, each game model is refreshed so its icon picks up
        /// anything it skipped while progress was being ignored.
        /// </summary>
        public void SetIgnoreProgressForGames(bool isIgnored)
        {
            foreach (var game in _games)
            {
                game.IgnoreProgress = isIgnored;
                if (!isIgnored)
                {
                    game.GameModel.Refresh();
                }
            }
        }

        /// <summary>
        /// async void so it can be called with an event object; Complete is called only after the
        /// scroll and any launch have finished.
        /// </summary>
        public async void ScrollAndLaunchGame(ScrollAndLaunchGameEvent scrollEvent)
        {
            await ScrollAndLaunchGameAsync(scrollEvent.GameId, scrollEvent.LaunchSource);
            scrollEvent.Complete();
        }

        /// <summary>
        /// Looks the id up through the panel rather than _games, so it reflects what the panel is
        /// actually showing.
        /// </summary>
        public bool HasMachine(int gameId)
        {
            return _arenaPanel.GetGameIconViewModelById(gameId) != null;
        }

        /// <summary>
        /// The launch is deferred until the banner controller finishes its update, because adding
        /// banners changes the grid and the game's position.
        /// </summary>
        public void ScrollToGameOnStart(int id, GameLaunchSource gameLaunchSource)
        {
            _gameLaunchParameters = new GameLaunchParameters(id, gameLaunchSource);

            _lobbyBannerController.LobbyBannersUpdateComplete += OnLobbyBannerUpdateComplete;
        }

        private void OnLobbyBannerUpdateComplete()
        {
            // The handler detaches itself first, so the deferred launch runs at most once per
            // ScrollToGameOnStart call.
            _lobbyBannerController.LobbyBannersUpdateComplete -= OnLobbyBannerUpdateComplete;

            if (_gameLaunchParameters != null)
            {
                ScrollInstantlyAndLaunchGame();
            }
        }

        /// <summary>
        /// Scrolls without waiting for an animation (the true argument), then launches only if the
        /// id maps to an icon. The returned launch task is not awaited here.
        /// </summary>
        private void ScrollInstantlyAndLaunchGame()
        {
            _arenaPanel.ScrollToGame(_gameLaunchParameters.Id, true);

            var game = _arenaPanel.GetGameIconViewModelById(_gameLaunchParameters.Id);
            if (game != null)
            {
                LaunchGame(game, _gameLaunchParameters.GameLaunchSource);
            }
        }

        protected override void OnInitialize()
        {
            PostInitializeTask = GetPostInitializeTask();
        }

        /// <summary>
        /// The sloto club machine update is awaited first, so the model built in PostInitialize
        /// sees the updated games repository.
        /// </summary>
        private async Task GetPostInitializeTask()
        {
            await UpdateSlotoClubMachines();
            PostInitialize();
        }

        /// <summary>
        /// The order matters: settings are reset before the panel reads the last played index, the
        /// model is built before the panel is created, the banner controller needs the panel, and
        /// the linked jackpot helper must exist before the jackpot and icon assistant controllers
        /// that receive it.
        /// </summary>
        protected virtual void PostInitialize()
        {
            SetGamerSettings();
            var arenaModel = BuildArenaModel();
            AddGames(_arenaModelBuilder.Games);
            CreateArenaPanel(arenaModel);
            InitBanner();
            InitAutolaunchFlow();
            _linkedJackpotHelper = new LinkedJackpotHelper(GameIconViewModelBuilder, _arenaPanel);
            InitNetworkingIndication();
            InitSlotoClubLinkedJackpot();
            InitGameIconAssistantController();
        }

        private void InitGameIconAssistantController()
        {
            // The assistant gets the live _games list, while the sloto club jackpot controller
            // below gets an array copy made at that moment.
            var parameters = new GameIconAssistantController.Parameters(_games, _linkedJackpotHelper, _arenaRoom,
                _arenaNavigationType);
            var gameIconAssistantController = _controllerFactory.CreateEx<GameIconAssistantController>(parameters)
                .WithContext(this.ViewContext)
                .Build();

            AddController(gameIconAssistantController);
        }

        /// <summary>
        /// Machines are refreshed only when the sloto club repository is not empty, the player is
        /// in the club and there is at least one machine benefit; otherwise the task completes
        /// without a service call.
        /// </summary>
        private async Task UpdateSlotoClubMachines()
        {
            var gamesRepository = _gameSession.Games;
            var slotClubRepository = _gameSession.SlotoClubModelRepository;
            if (!slotClubRepository.IsEmpty 
                && slotClubRepository.InClub 
                && slotClubRepository.MachineBenefits.Length > 0)
            {
                await _machinesService.UpdateMachines("slotoclub", gamesRepository);
            }
        }

        private void InitSlotoClubLinkedJackpot()
        {
            // Outside the club no linked jackpot controller is created at all.
            if (!_gameSession.SlotoClubModelRepository.InClub)
            {
                return;
            }

            Log.Debug(LogCategory.Application | LogCategory.Init, "Init sloto club linked Jackpot controller");
            
            var parameters = new SlotoClubLinkedJackpotController.Parameters(_games.ToArray(), _linkedJackpotHelper,
                _arenaRoom, _arenaNavigationType);
            var slotoClubLinkedJackpotController = _controllerFactory.CreateEx<SlotoClubLinkedJackpotController>(parameters)
                .WithContext(this.ViewContext)
                .Build();

            AddController(slotoClubLinkedJackpotController);
        }

        private void InitNetworkingIndication()
        {
            Log.Debug(LogCategory.Application, "NetworkingIndicatorController creating");
            var networkingIndicatorController = _controllerFactory
                .CreateEx<NetworkingIndicatorController, INetworkView>(_arenaPanel)
                .Build();
            AddController(networkingIndicatorController);
        }

        /// <summary>
        /// The null check keeps repeat calls from adding a second auto-launch controller.
        /// </summary>
        private void InitAutolaunchFlow()
        {
            if (_autoLaunchGameController == null)
            {
                _autoLaunchGameController = _controllerFactory.CreateEx<AutoLaunchGameController>()
                    .WithContext(ViewContext)
                    .Build();
                AddController(_autoLaunchGameController);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Only when arriving from the arena into the SlotClassic or Favorites room are the saved
        /// per-room positions and the last open game id cleared, so CreateArenaPanel then starts
        /// from the storage's reset index.
        /// </summary>
        private void SetGamerSettings()
        {
            if (_arenaNavigationSource == ArenaNavigationSource.Arena)
            {
                if (_arenaRoom == BRITEVEX.Contracts.Arena.ArenaRoom.SlotClassic || _arenaRoom == BRITEVEX.Contracts.Arena.ArenaRoom.Favorites)
                {
                    _lastPlayedGamesStorage.ResetSavedGames();
                    _gamerSettings.LastOpenGameId.Value = 0;
                }
            }
        }

        private ArenaIconViewModel[,] BuildArenaModel()
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "BuildArenaModel on Init");
            // During PostInitialize the panel has not been created yet, so the first model is
            // always built with 8 games per page; later rebuilds use the panel's real value.
            var gamesPerPage = _arenaPanel?.GamesPerPage ?? 8;
            return _arenaModelBuilder.BuildArenaModel(gamesPerPage, _arenaRoom);
        }

        private void AddGames(List<GameIconViewModel> games)
        {
            _games.AddRange(games);
        }

        private void CreateArenaPanel(ArenaIconViewModel[,] arenaModel)
        {
            // Reads the saved position after SetGamerSettings may have reset it.
            var initialIndex = _lastPlayedGamesStorage.GetGameInRoom(_arenaRoom);

            _arenaPanel = CreateArenaPanel();
            _arenaPanel.Initialize(arenaModel, initialIndex, _arenaRoom);

            InitBackground();
            _arenaCanvas.AddChild(_arenaPanel);
        }

        /// <summary>
        /// Virtual so subclasses can supply a different panel; the default creates and initializes
        /// one through the UI factory.
        /// </summary>
        protected virtual FaceliftArenaPanel CreateArenaPanel()
        {
            return UIFactory.CreateAndInitialize<FaceliftArenaPanel>();
        }

        /// <summary>
        /// Precedence is: a ready custom lobby background first, then sloto club decoration for
        /// club members, then the room's default background.
        /// </summary>
        private void InitBackground()
        {
            if (_lobbyBackgroundProvider.IsBackgroundReady)
            {
                _arenaPanel.ShowCustomBackground(_lobbyBackgroundProvider.BackroundImage);
            }
            else if (_gameSession.SlotoClubModelRepository.InClub)
            {
                _arenaPanel.DecorateSlotoClubMode();
            }
            else
            {
                _arenaPanel.ShowDefaultBackground(_arenaRoom, _isVipLobby);
            }
        }

        private void InitBanner()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init banner");
            // The second argument is true only in the All room.
            var parameters = new LobbyBannersController.Parameters(true, _arenaRoom == BRITEVEX.Contracts.Arena.ArenaRoom.All);
            _lobbyBannerController = _controllerFactory
                .CreateEx<LobbyBannersController>(parameters)
                .WithContext(this.ViewContext)
                .Build();
            AddController(_lobbyBannerController);
        }
        #endregion

        #region Listeners
        /// <summary>
        /// Game and banner listeners are attached on start and removed in OnStop. Machine playlists
        /// and scroll-to-machine requests are handled only in the All room.
        /// </summary>
        protected override void OnStart()
        {
            AddListenersForGames();
            UpdateDummyIconListeners();

            _lobbyBannerController.GameClicked += OnGameClicked;
            _lobbyBannerController.GameLongTap += OnGameLongTap;
            _lobbyBannerController.LobbyBannersCleared += OnLobbyBannersCleared;

            if (_arenaRoom == BRITEVEX.Contracts.Arena.ArenaRoom.All)
            {
                InitMachinePlaylists();
                _subscriptions.Add(_eventBusService.Subscribe<List<MachinePlaylistViewModel>>("BRITEVEX.MachinePlaylists",
                    "AddMachinePlaylists", AddMachinePlaylists));
                _subscriptions.Add(_eventBusService.Subscribe<int>("BRITEVEX.Arena", "ScrollToMachine", OnScrollToMachine));
            }
        }

        private void OnScrollToMachine(int machineId)
        {
            _arenaPanel.ScrollToGame(machineId);
        }

        #region MachinePlaylists

        /// <summary>
        /// async void, so failures and completion are not observed by OnStart; the panel's icon
        /// binding is handed to the playlists module.
        /// </summary>
        private async void InitMachinePlaylists()
        {
            await _commandProxy.Execute("BRITEVEX.MachinePlaylists", "InitMachinePlaylists", _arenaPanel.IconBinding);
        }

        /// <summary>
        /// Playlists go in as extra vertical items with false, while banners use true, and the grid
        /// is rebuilt right away. Each call adds two more subscriptions that forward to panel
        /// methods.
        /// </summary>
        private void AddMachinePlaylists(List<MachinePlaylistViewModel> playlists)
        {
            _gameIconViewModelBuilder.RegisterExtraVerticalItems(playlists, false);
            UpdateArenaModel();
            _subscriptions.Add(_eventBusService.Subscribe<int>("BRITEVEX.MachinePlaylists", "StickMachinePlaylist", _arenaPanel.FocusMachinePlaylist));
            _subscriptions.Add(_eventBusService.Subscribe<int>("BRITEVEX.MachinePlaylists", "MachinePlaylistsAnimationPlay",  _arenaPanel.LockGamesTableTouchArea));
        }

        #endregion

        /// <summary>
        /// IsControllerAlive is passed so the panel can act differently while the controller is
        /// shutting down.
        /// </summary>
        private void OnLobbyBannersCleared()
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "OnLobbyBannersCleared invoked");
            _arenaPanel.RemoveBannerFromPanel(IsControllerAlive);
            UpdateArenaModel();
        }

        /// <summary>
        /// Listeners are attached only to icons present at start; icons that later appear through
        /// rebuilds are not subscribed here.
        /// </summary>
        private void AddListenersForGames()
        {
            foreach (var game in _games)
            {
                // Don't register dummy game icons
                if (!game.IsDummy)
                {
                    game.Clicked += OnGameClicked;
                    game.LongTap += OnGameLongTap;
                }
            }
        }

        /// <summary>
        /// Analytics is sent only from the SlotClassic room; the launch source is derived from the
        /// current room.
        /// </summary>
        private async void OnGameClicked(GameIconViewModel game)
        {
            Log.Trace(LogCategory.Machine | LogCategory.Application | LogCategory.Event, string.Format("Game {0} clicked", game.GameModel.GameId));

            if (_arenaRoom == BRITEVEX.Contracts.Arena.ArenaRoom.SlotClassic)
            {
                _renvatraAnalytics.LogEvent(ES.SlotoClassicRoomMachinePlayEvent(game.GameModel.GameId.ToStringFast(), game.GameModel.Name));
            }

            Log.Info(LogCategory.Application | LogCategory.Init, $"Game Clicked. Id:{game.GameModel.GameId}");
            await LaunchGame(game, _arenaRoom.ToGameLaunchSource());
        }

        /// <summary>
        /// The long tap action is resolved from the command factory on each tap and receives this
        /// controller as context.
        /// </summary>
        private async void OnGameLongTap(GameModel game)
        {
            Log.Info(LogCategory.Application | LogCategory.Init, $"Game Long Tap. Id:{game.GameId}");
            await _commandFactory.Get<IGameLongTapActionCommand>().Execute(game, this);
        }

        /// <summary>
        /// After the awaited scroll the controller may already be stopped, so the liveness check
        /// prevents touching the hook or launching from a dead controller.
        /// </summary>
        private async Task ScrollAndLaunchGameAsync(int id, GameLaunchSource gameLaunchSource)
        {
            await _arenaPanel.ScrollToGameAsync(id);

            if (!IsControllerAlive)
            {
                return;
            }

            // Cancels any touch in progress on the arena before the launch starts.
            _arenaTouchHook.Cancel();

            var game = _arenaPanel.GetGameIconViewModelById(id);
            if (game != null)
            {
                await LaunchGame(game, gameLaunchSource);
            }
        }

        /// <summary>
        /// The icon passed in can come from the banner or the panel, so the matching entry in
        /// _games is looked up by GameId; the banner state is updated only if one is found, but the
        /// launch controller is created either way.
        /// </summary>
        private async Task LaunchGame(GameIconViewModel game, GameLaunchSource gameLaunchSource)
        {
            var targetGame = _games.Find(g => g.GameModel.GameId == game.GameModel.GameId);

            if (targetGame != null)
            {
                _lobbyBannerController.UpdateBannerState(targetGame);
            }

            await CreateAndAddLunchController(game, gameLaunchSource);
        }

        /// <summary>
        /// The callback fills the new GameLaunchController's game, free spins flag and launch
        /// source before it runs; the returned task is the one the helper gives back.
        /// </summary>
        public Task CreateAndAddLunchController(GameIconViewModel game, GameLaunchSource gameLaunchSource)
        {
            return this.CreateAndAddController<GameLaunchController, Unit>(_controllerFactory, OverlayFactory, controller =>
            {
                controller.Game = game;
                controller.IsFreeSpinsMode = game.IsFreeSpinsMode;
                controller.LaunchSource = gameLaunchSource;
            });
        }

        #endregion

        #region Arena logic

        /// <summary>
        /// Adds the banner to the panel, then rebuilds so the grid makes room for it.
        /// </summary>
        private void UpdateArenaWithBanner(StickyBanner banner)
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "UpdateArenaWithBanner invoked");
            _arenaPanel.AddBannerToPanel(banner);
            UpdateArenaModel();
        }

        /// <summary>
        /// Null or empty lists return before any rebuild. Add registers the banners with true;
        /// every other action unregisters them.
        /// </summary>
        private void UpdateArenaBanners(List<ArenaBannerModel> banners, ArenaBannersUpdateAction updateAction)
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "UpdateArenaBanners invoked");

            if (banners.IsNullOrEmpty())
            {
                return;
            }

            if (updateAction == ArenaBannersUpdateAction.Add)
            {
                _gameIconViewModelBuilder.RegisterExtraVerticalItems(banners, true);
            }
            else
            {
                _gameIconViewModelBuilder.UnregisterExtraVerticalItems(banners);
            }

            UpdateArenaModel();
        }

        public void ScrollToStart()
        {
            _arenaPanel.ScrollToStart();
        }

        /// <summary>
        /// Must run on the main thread. Rebuilding with the panel's current page size can produce
        /// new dummy icons, so their listeners are reattached, and listeners get a snapshot array
        /// of the games.
        /// </summary>
        public void UpdateArenaModel()
        {
            Evtero.Src.Utils.Guard.EnsureThread(Evtero.Src.Utils.Guard.ThreadType.Main, "");

            if (IsControllerAlive)
            {
                _arenaPanel.UpdateModel(_arenaModelBuilder.RebuildModel(_arenaPanel.GamesPerPage, _arenaRoom));
                UpdateDummyIconListeners();
                DispatchDivingEvent(new ArenaGamesUpdatedEvent(_games.ToArray()));
            }
        }

        /// <summary>
        /// Detaches the click handler before clearing so icons dropped from the model stop calling
        /// into this controller.
        /// </summary>
        private void ClearDummyIcons()
        {
            foreach (var icon in _favoriteGameDummies)
            {
                icon.Clicked -= HandleDummyIconClicked;
            }

            _favoriteGameDummies.Clear();
        }

        /// <summary>
        /// Clearing first keeps the handler from being attached twice to a dummy that survives a
        /// rebuild; only dummies for the Favorites room get the handler.
        /// </summary>
        private void UpdateDummyIconListeners()
        {
            ClearDummyIcons();
            _favoriteGameDummies.AddRange(_arenaModelBuilder.DummyGames.Where(icon => icon.ArenaRoom == BRITEVEX.Contracts.Arena.ArenaRoom.Favorites));

            foreach (var icon in _favoriteGameDummies)
            {
                icon.Clicked += HandleDummyIconClicked;
            }
        }

        /// <summary>
        /// The clicked icon is not used; the favorites dummy command receives only this controller.
        /// </summary>
        public void HandleDummyIconClicked(GameIconViewModel gameIconViewModel)
        {
            _commandFactory.Get<HandleFavoritesDummyClickedCommand>()
                           .Execute(this);
        }

        /// <summary>
        /// The icon is matched with == on GameModel, and its page is read before removal because
        /// the icon is gone from the panel after the rebuild.
        /// </summary>
        private void RemoveGameFromArena(GameModel game)
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "RemoveGameFromArena invoked");
            var triggeringIcon = _games.FirstOrDefault(g => g.GameModel == game);

            if (triggeringIcon != null)
            {
                var oldPageIndex = _arenaPanel.GetPageByGameId(triggeringIcon.GameModel.GameId);
                RemoveGame(triggeringIcon);
                UpdateArenaModel();

                // Clamps to the last page that still has games: with 17 games left and 8 per page,
                // ceil(17 / 8) - 1 = 2, so old page 4 becomes page 2; with 0 games, -1 is raised
                // to 0.
                var acceptableIndex = Math.Max(Math.Ceiling((double)_games.Count / _arenaPanel.GamesPerPage) - 1, 0);
                _arenaPanel.ScrollToPage((int)Math.Min(acceptableIndex, oldPageIndex));
            }
        }

        /// <summary>
        /// Detaches handlers before removal and removes the icon from both this list and the model
        /// builder, so the next rebuild no longer includes it.
        /// </summary>
        private void RemoveGame(GameIconViewModel game)
        {
            game.Clicked -= OnGameClicked;
            game.LongTap -= OnGameLongTap;
            _games.Remove(game);
            _arenaModelBuilder.RemoveGame(game);
        }
        #endregion

        #region Destroy
        /// <summary>
        /// Also detaches the start-launch handler in case the banner update never completed.
        /// </summary>
        protected override void OnStop()
        {
            _lobbyBannerController.GameClicked -= OnGameClicked;
            _lobbyBannerController.GameLongTap -= OnGameLongTap;
            _lobbyBannerController.LobbyBannersCleared -= OnLobbyBannersCleared;
            _lobbyBannerController.LobbyBannersUpdateComplete -= OnLobbyBannerUpdateComplete;
            _arenaPanel.RemoveBannerFromPanel(IsControllerAlive);
            RemoveListenersFromGames();
            ClearDummyIcons();
        }

        private void RemoveListenersFromGames()
        {
            foreach (var game in _games)
            {
                game.Clicked -= OnGameClicked;
                game.LongTap -= OnGameLongTap;
            }
        }

        /// <summary>
        /// Tells the playlists module to clear its state, empties the game list and disposes all
        /// event bus subscriptions made since start.
        /// </summary>
        protected override void OnDispose()
        {
            _eventBusService.PublishSimple("BRITEVEX.MachinePlaylists", "ClearMachinePlaylists");
            _games.Clear();
            _arenaPanel.RemoveBackground();

            _subscriptions.DisposeAll();
            _subscriptions.Clear();
        }
        #endregion

        /// <summary>
        /// Returns true for the events handled here; a favorites removal is consumed in every room
        /// but only changes the grid in the Favorites room. Other events go to the base class.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is LobbyBannerReadyEvent)
            {
                UpdateArenaWithBanner(_lobbyBannerController.Banner);

                return true;
            }

            if (e is ArenaBannersUpdateEvent updateEvent)
            {
                UpdateArenaBanners(updateEvent.Banners, updateEvent.UpdateAction);

                return true;
            }

            if (e is GameRemovedFromFavoritesEvent removedFromFavoritesEvent)
            {
                if (_arenaRoom == BRITEVEX.Contracts.Arena.ArenaRoom.Favorites)
                {
                    RemoveGameFromArena(removedFromFavoritesEvent.Game);
                }

                return true;
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Immutable pair of game id and launch source kept between ScrollToGameOnStart and the
        /// banner update completion.
        /// </summary>
        private class GameLaunchParameters
        {
            public readonly int Id;
            public readonly GameLaunchSource GameLaunchSource;

            public GameLaunchParameters(int id, GameLaunchSource gameLaunchSource)
            {
                Id = id;
                GameLaunchSource = gameLaunchSource;
            }
        }
    }
}
