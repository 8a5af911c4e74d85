/*
 * Runs one slot-machine session inside the arena and reports how it ended through the GameResult
 * task. OnInitialize builds a snapshot-backed scene with a game canvas and a top-panel canvas,
 * attaches the game's content managers, registers per-game types into the shared Autofac registry
 * and prepares the slot preloader. OnStart shows the scene and awaits that preloader. Paired
 * Redirect and Process overloads then step through slot play, the bonus preloader and the bonus
 * game, stopping and restarting the slot and top panel along the way. Stop or cancel results and
 * the events mapped in HandleEvent all finish through Complete, which keeps only the first result.
 */
namespace BRITEVEX.Arena.Game
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using Arena.Arena;
    using BRITEVEX.Arena.Panels;
    using BRITEVEX.Arena.Panels.Promotion;
    using Autofac;
    using Autofac.Builder;
    using BonusPreloaderController = Machines.Controllers.PreloaderController<Machines.Controllers.PreloaderResults.BonusPreloaderResultBase>;
    using Shared.Common;
    using Shared.Common.Model;
    using Shared.Common.Views;
    using Shared.Common.Views.Overlays;
    using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;
    using Evtero.Content;
    using Core.Controllers.Infra.Events;
    using Evtero.Ext;
    using Shared.Logging;
    using Machines;
    using Machines.Controllers;
    using Machines.Controllers.Events;
    using Machines.Controllers.Popups;
    using Machines.Controllers.PreloaderResults;
    using Machines.Controllers.PreloaderStrategy;
    using Machines.MiniGames.Infra;
    using Machines.Networking.API;
    using Machines.Networking.Model;
    using Machines.Resources;
    using Machines.Slots;
    using Machines.Slots.Components.Autospins;
    using Machines.Slots.Info;
    using Machines.UI;
    using Machines.UI.Popups.RegistrationInfo;
    using Evtero;
    using Evtero.Scene;
    using Shared.Navigation.Events;
    using Shared.Notifications.Controller;
    using Shared.Panels;
    using Shared.RegistrationReminders;
    using SYDENOR.Common;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.Resources;
    using SYDENOR.Common.Screen;
    using SYDENOR.Common.SocialNetwork;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Controls;
    using SYDENOR.Common.UI.ViewContext;
    using Shared;
    using BRITEVEX.Tournamania.API.Contest.Dto;
    using Shared.Assets;
    using Shared.Analytics;
    using Shared.Analytics.EventStreaming.Events;
    using Shared.Gifts.Command;
    using Shared.Gifts.Model.Sharings;
    using Shared.LevelUp;
    using Shared.Tournamania;
    using Shared.Tournamania.Views;
    using Shared.Login;
    using XLog;

    /// <summary>
    /// Exactly one ResultBase subclass ends GameResult; Cancel from ICancallable behaves like
    /// pressing back and returns to the arena in the current Room.
    /// </summary>
    public class MachineGameController : BRITEVEX.Shared.UIControllerBase, ICommandFactoryAware, ICancallable
    {
        /// <summary>
        /// Used in OnInitialize to resolve MachineResourceFactory, and its ComponentRegistry
        /// receives the per-game registrations made in RegisterTypes.
        /// </summary>
        private readonly IComponentContext _componentContext;

        private readonly Game _game;
        private readonly SlotFactory _slotFactory;
        private readonly MiniGameFactory _miniGameFactory;
        private readonly InvisibleOverlayFactory _invisibleOverlayFactory;
        private readonly IGameContentProvider _gameContentProvider;
        private readonly ControllerFactory _controllerContext;
        private readonly ICommandFactory _commandFactory;
        private readonly ResourceManager _resourceManager;
        private readonly ITournamaniaService _tournamaniaService;
        private readonly MachinesViewContext.Factory _viewContextFactory;
        private readonly NavigationStack _navigationStack;
        private readonly SlotPreloaderStrategy.Factory _slotPreloaderStrategy;
        private readonly BonusPreloaderStrategyFactory _bonusPreloaderStrategy;
        private readonly RenvatraAnalytics _analytics;
        private readonly SocialNetworkUnauthorizedHandler _unauthorizedHandler;
        private readonly ScreenController _screenController;
        private readonly BalanceUpdater _balanceUpdater;
        private readonly GameSession _gameSession;

        /// <summary>
        /// Completed only in Complete via TrySetResult, so the first result wins and later ones are
        /// dropped.
        /// </summary>
        private readonly TaskCompletionSource<ResultBase> _gameResult = new TaskCompletionSource<ResultBase>();
        /// <summary>
        /// Null until the first Complete call; once set, any further Complete call logs a warning
        /// naming both result types.
        /// </summary>
        private Type _completeResultType;

        private PreloaderController<SlotPreloaderResult> _slotPreloaderController;
        private SlotController _slotController;
        private TopPanelController _topPanelController;
        /// <summary>
        /// The "loading" resource manager, shared by the slot preloader and every bonus preloader.
        /// </summary>
        private IResourceManager _preloadeResourceManager;
        /// <summary>
        /// Parent of _rootView; it is added to Canvas in OnStart and removed in OnStop, but
        /// disposed only in OnDispose.
        /// </summary>
        private SnapshotBackSceneObject _snapshotBack;
        private SceneObject _rootView;
        private SceneObject _gameView;
        private SceneObject _topPanelView;
        private IHierarchicContentManager _gameCommonContentManager;
        /// <summary>
        /// Created at most once, on the first BackToArena call, and disposed in OnDispose if it was
        /// ever created.
        /// </summary>
        private IDisposable _overlay;
        /// <summary>
        /// Content managers for this game id; its Map feeds MachineResourceFactory, and its Root is
        /// hung under the Game/Common manager until OnDispose detaches it.
        /// </summary>
        private ResourceHierarchyHolder _resourceHolder;
        private readonly TouchHookLazy.Factory _touchHookFactory;
        /// <summary>
        /// Passed to the top panel so that its touches go through this hook.
        /// </summary>
        private TouchHookLazy _machineTouchHook;
        private static readonly Logger Log = LogManager.Default.GetLogger("MachineGameController");

        public Task<ResultBase> GameResult => _gameResult.Task;

        /// <summary>
        /// Must be set before initialization: OnInitialize, RegisterTypes and the preloader
        /// strategy all read GameId or ApiType from it.
        /// </summary>
        public GameModel GameInfo;

        /// <summary>
        /// Passed to the slot preloader strategy and to the slot controller.
        /// </summary>
        public long ContestId;

        /// <summary>
        /// Used for the top panel's back button and as the room in most BackToArenaResult values.
        /// </summary>
        public ArenaRoom Room;

        public ICommandFactory CommandFactory { get { return _commandFactory; } }

        public MachineGameController(IComponentContext componentContext, Game game,
            SlotFactory slotFactory, MiniGameFactory miniGameFactory,
            IOverlayFactory overlayFactory, InvisibleOverlayFactory invisibleOverlayFactory,
            IGameContentProvider gameContentProvider,
            ControllerFactory controllerContext, ResourceManager resourceManager,
            ITournamaniaService tournamaniaService, UIFactory uiFactory,
            MachinesViewContext.Factory viewContextFactory,
            NavigationStack navigationStack, SlotPreloaderStrategy.Factory slotPreloaderStrategy,
            BonusPreloaderStrategyFactory bonusPreloaderStrategy, RenvatraAnalytics analytics,
            SocialNetworkUnauthorizedHandler unauthorizedHandler, ScreenController screenController,
            TouchHookLazy.Factory touchHookFactory, ICommandFactory commandFactory,
            BalanceUpdater balanceUpdater, GameSession gameSession)
            : base(uiFactory, overlayFactory)
        {
            _componentContext = componentContext;
            _game = game;
            _slotFactory = slotFactory;
            _miniGameFactory = miniGameFactory;
            _invisibleOverlayFactory = invisibleOverlayFactory;
            _gameContentProvider = gameContentProvider;
            _controllerContext = controllerContext;
            _resourceManager = resourceManager;
            _tournamaniaService = tournamaniaService;
            _viewContextFactory = viewContextFactory;
            _navigationStack = navigationStack;
            _slotPreloaderStrategy = slotPreloaderStrategy;
            _bonusPreloaderStrategy = bonusPreloaderStrategy;
            _analytics = analytics;
            _unauthorizedHandler = unauthorizedHandler;
            _screenController = screenController;
            _touchHookFactory = touchHookFactory;
            _commandFactory = commandFactory;
            _balanceUpdater = balanceUpdater;
            _gameSession = gameSession;
        }

        #region Init

        /// <summary>
        /// Each value is cast to the canvas DrawOrder, so the game canvas gets 0 and the top-panel
        /// canvas gets 1.
        /// </summary>
        private enum CanvasType
        {
            Game,
            TopPanlel,
            ViewContext
        }

        /// <summary>
        /// Needs _rootView to exist already; the new canvas shares the root view's game and content
        /// manager and becomes its child.
        /// </summary>
        private SceneObject CreateCanvasAndAddToHierarchy(CanvasType canvasType)
        {
            SceneObject canvas = new SceneObject(_rootView.Game, _rootView.ContentManager)
                                            {
                                                DrawOrder = (int)canvasType
                                            };
            _rootView.AddChild(canvas);
            return canvas;
        }

        /// <summary>
        /// The order matters here: the root view must exist before the canvases, ViewContext must
        /// exist before the preloader takes a child of it, and RegisterTypes must run before
        /// MachineResourceFactory is resolved, because that factory is registered there.
        /// </summary>
        protected override void OnInitialize()
        {
            Log.Info(LogCategory.Machine | LogCategory.Init, string.Format("Start game #{0}", GameInfo.GameId));
            _analytics.LogEvent(() => new MachineStartLoadEvent(GameInfo.GameId));
            // Marks the application as being in a machine before any loading starts.
            ApplicationStateHolder.ApplicationState = ApplicationState.MachineLoaded;

            // create shapshot
            _snapshotBack = new SnapshotBackSceneObject(_game, _screenController.GameCoordinateSystem)
                                {
                                    Id = "MachineGameController._snapshotBack"
                                };
            _rootView = new SceneObject(_game, null);
            _snapshotBack.AddView(_rootView);

            _topPanelView = CreateCanvasAndAddToHierarchy(CanvasType.TopPanlel);
            _gameView = CreateCanvasAndAddToHierarchy(CanvasType.Game);

            // The view context wraps the snapshot back, so child contexts made later share the
            // same on-screen root.
            base.ViewContext = _viewContextFactory(_snapshotBack);

            _machineTouchHook = _touchHookFactory("MachineTouchHook");

            _resourceHolder = _gameContentProvider.GameContentManagers(GameInfo.GameId);

            // Runs after _resourceHolder is set, because the MachineResourceFactory it registers
            // is built from _resourceHolder.Map.
            RegisterTypes();
            BuildContentHierarchy(_resourceHolder);
            var resource = _resourceManager.GetOwnedContentManager("Game/Common");
            // The root view takes ownership of the Game/Common manager, and the game's hierarchy
            // root is attached beneath it so the game's content can sit under the common content.
            _rootView.AddOwnerhip(resource);
            _gameCommonContentManager = resource.Resource;
            _gameCommonContentManager.AddChild(_resourceHolder.Root);

            // Resolves the factory that RegisterTypes just registered as an instance, and creates
            // the preloader's "loading" manager from it.
            _preloadeResourceManager = _componentContext.Resolve<MachineResourceFactory>().Create("loading");

            // create slot prealoder
            _slotPreloaderController = _controllerContext.CreateEx<PreloaderController<SlotPreloaderResult>>()
                              .WithContext(ViewContext.CreateChild())
                              .WithCanvas(_gameView)
                              .Set(c => c.ResourceManager = _preloadeResourceManager)
                              .Set(c => c.Strategy = _slotPreloaderStrategy(GameInfo.GameId, ContestId))
                              .Build();
        }

        /// <summary>
        /// Handles TournamentWon while the machine is running. The popup's package is requested
        /// first, and nothing is shown unless that request returns true. The popup animates the
        /// balance up to userBalance over its own animation duration. If the user chooses sharing,
        /// a ContestWinSharing built from rank, player count and amount is passed to
        /// ShareGiftCommand.
        /// </summary>
        private async void TournamaniaServiceOnTournamentWon(HistoryItemLight winInfo, double userBalance)
        {
            var createTournamentPopup = await _commandFactory.Get<RequestPackageCommand>().For<TournamentWonPopup>().Execute(StopToken, ViewContext);

            if (createTournamentPopup)
            {
                var result = await this.CreateAndShowPopup(_overlayFactory, () =>
                {
                    var popup = _uiFactory.CreateAndInitialize<TournamentWonPopup>().WithData(winInfo);
                    popup.RunUpdateBalance = () =>
                    {
                        _balanceUpdater.UpdateBalance(userBalance, popup.BalanceAnimDuration);
                    };
                    return popup;
                }, null, new NullShowingBeahaviour());

                // Sharing runs only when the popup completed and its result was Sharing; closing
                // it any other way ends the handler.
                if (result.IsCompleted && result.Result == SharingPopupResult.Sharing)
                {
                    await _commandFactory.Get<ShareGiftCommand>().Execute(this, new ContestWinSharing(winInfo.rank, winInfo.totalPlayersCount, winInfo.amount), _overlayFactory);
                }
            }
        }

        /// <summary>
        /// Subscriptions made here are removed in OnStop. The awaited preloader result starts the
        /// Redirect/Process chain that drives the rest of the session.
        /// </summary>
        protected override async void OnStart()
        {
            _tournamaniaService.TournamentWon += TournamaniaServiceOnTournamentWon;
            _unauthorizedHandler.LoginRequire += UnauthorizedHandlerOnLoginRequire;
            _navigationStack.Register(this);
            Canvas.AddChild(_snapshotBack);
            AddController(_slotPreloaderController);
            Redirect(await _slotPreloaderController.PreloaderResult);
        }

        /// <summary>
        /// Mirrors OnStart in reverse; the controllers added during play stay in place, and
        /// resources are released only in OnDispose.
        /// </summary>
        protected override void OnStop()
        {
            _tournamaniaService.TournamentWon -= TournamaniaServiceOnTournamentWon;
            _unauthorizedHandler.LoginRequire -= UnauthorizedHandlerOnLoginRequire;
            Canvas.RemoveChild(_snapshotBack);
            _navigationStack.Unregister(this);
        }

        /// <summary>
        /// The top panel may be null if preloading never completed, and the overlay may be null if
        /// BackToArena never ran, hence DisposeIfNotNull. The hierarchy root is detached from
        /// Game/Common before _resourceHolder is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            _gameCommonContentManager.RemoveChild(_resourceHolder.Root);
            _topPanelController.DisposeIfNotNull();
            _overlay.DisposeIfNotNull();
            _machineTouchHook.Dispose();
            _snapshotBack.RemoveView(_rootView);
            _snapshotBack.Dispose();
            _rootView.Dispose();
            ViewContext.Dispose();
            _resourceHolder.Dispose();
        }

        /// <summary>
        /// Unsubscribes itself first, so a second LoginRequire signal during the login flow does
        /// not start another login. The login controller runs in a child view context that is
        /// disposed once it finishes.
        /// </summary>
        private async void UnauthorizedHandlerOnLoginRequire()
        {
            _unauthorizedHandler.LoginRequire -= UnauthorizedHandlerOnLoginRequire;
            // Continues on the game's context before any UI is created.
            await SwitchContext.To(_game);

            OperationResult<SocialNetworkUserInfo> result;
            using (var viewContext = ViewContext.CreateChild())
            {
                result = await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(_controllerContext, _overlayFactory, x => x.Source = "relogin_in_game", null, viewContext);
            }

            // A completed login that returned user info bubbles a LoginEvent; cancellation or an
            // empty result bubbles LogoutEvent.Default.
            if (result.IsCompleted && result.Result != null)
                DispatchBubblingEvent(new LoginEvent(result.Result));
            else
                DispatchBubblingEvent(LogoutEvent.Default);
        }

        /// <summary>
        /// Builds the promotion controller and the top panel in the machine's ViewContext, nests
        /// the promotion under the panel, and wires the buttons. Back dispatches BackToArenaEvent,
        /// which HandleEvent turns into a BackToArena result; coins dispatch BonusCheatEvent.
        /// </summary>
        private async Task<TopPanelController> InitTopPanelController()
        {
            var panelPromotionController = _controllerContext.CreateEx<TopPanelPromotionController>()
                                                       .WithContext(ViewContext)
                                                       .Set(c => c.PanelLocation = TopPanelController.Location.Game)
                                                       .Set(c => c.CurrentGameName = GameInfo != null ? GameInfo.Name : string.Empty)
                                                       .Build();

            var topPanelController = await _controllerContext.CreateEx<TopPanelController>()
                                .WithContext(ViewContext)
                                .WithCanvas(_topPanelView)
                                .Set(tpc => tpc.PanelLocation = TopPanelController.Location.Game)
                                .BuildAsync();

            topPanelController.AddController(panelPromotionController);
            topPanelController.Panel.SetTouchHook(_machineTouchHook);
            topPanelController.ShowBackButton(Room);
            // Turns off the connection indicator while in the game.
            topPanelController.ToggleConnectionIndicator(false);
            topPanelController.BackAction += () => DispatchDivingEvent(BackToArenaEvent.Default);
            topPanelController.CoinsAction += () => DispatchDivingEvent(BonusCheatEvent.Default);

            return topPanelController;
        }

        #endregion Init

        #region HandleEvent

        /// <summary>
        /// Handled events return true; everything else goes to the base class. Login, logout and
        /// game switch complete the session directly. The three arena events differ only in their
        /// arguments: a CollectFreeSpinsEvent with FreeSpinsAmount 5 yields
        /// BackToArenaResult(Lobby, Room, 5), while GoToClasicRoomEvent yields (default, Classic,
        /// 0).
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is LoginEvent)
            {
                var eventt = ((LoginEvent)e);
                Complete(new LoginResult(this, eventt.UserInfo));
                return true;
            }

            if (e is LogoutEvent)
            {
                Complete(new LogoutResult(this));
                return true;
            }

            if (e is FreeSpinsEvent)
            {
                HandleFreeSpinsEvents((FreeSpinsEvent)e);
                return true;
            }

            if (e is SwitchGameEvent)
            {
                var switchGameEvent = ((SwitchGameEvent)e);
                // The event's ContestId is passed on, so the next game can start in a different
                // contest.
                Complete(new SwitchToGameResult(this, switchGameEvent.GameId, switchGameEvent.ContestId));
                return true;
            }

            if (e is GiftSharingEvent)
            {
                // Fire-and-forget; the event counts as handled before sharing finishes.
                HandleSharingEventsAsync((GiftSharingEvent)e);
                return true;
            }

            if (e is BackToArenaEvent)
            {
                var backToArenaEvent = ((BackToArenaEvent)e);
                // The destination comes from the event, but the room is always this controller's
                // Room.
                BackToArena(backToArenaEvent.Destination, Room);
                return true;
            }

            if (e is GoToClasicRoomEvent)
            {
                BackToArena(room: ArenaRoom.Classic);
                return true;
            }

            if (e is CollectFreeSpinsEvent)
            {
                BackToArena(ArenaDestination.Lobby, Room, ((CollectFreeSpinsEvent)e).FreeSpinsAmount);
                return true;
            }

            return base.HandleEvent(e);
        }

        private async void HandleSharingEventsAsync(GiftSharingEvent e)
        {
            await _commandFactory.Get<ShareGiftCommand>().Execute(this, e.Sharing, _overlayFactory);
        }

        /// <summary>
        /// Drives the top panel's indicator: OnFreeSpinEvent shows it with Count, AddFreeSpinEvent
        /// adds to it (10 shown plus Count 3 gives 13), and EndFreeSpinsEvent hides it.
        /// </summary>
        private void HandleFreeSpinsEvents(FreeSpinsEvent e)
        {
            if (e is OnFreeSpinEvent)
                _topPanelController.FreeSpinIndicator.Show(e.Count);

            else if (e is AddFreeSpinEvent)
                _topPanelController.FreeSpinIndicator.Count += e.Count;

            else if (e is EndFreeSpinsEvent)
                _topPanelController.FreeSpinIndicator.Hide();
        }

        #endregion HandleEvent

        #region HandleEventAsync

        /// <summary>
        /// Skips the work entirely once stop is requested. An exception is rethrown while the
        /// controller is still running, but is only logged at info level if the stop came during
        /// the await.
        /// </summary>
        private async Task RunSafe(Func<Task> task)
        {
            if (StopToken.IsCancellationRequested)
                return;

            try
            {
                await task();
            }
            catch (Exception e)
            {
                if (!StopToken.IsCancellationRequested)
                    throw;

                Log.Info("UNHANDLED EXCEPTION", e);
            }
        }

        /// <summary>
        /// Cancel and Stop leave for the arena; Complete moves on to slot play; any other result
        /// type is ignored.
        /// </summary>
        private void Redirect(PreloaderController<SlotPreloaderResult>.ResultBase result)
        {
            if (result is PreloaderController<SlotPreloaderResult>.CancelResult || result is PreloaderController<SlotPreloaderResult>.StopResult)
            {
                BackToArena(room: Room);
                return;
            }

            if (result is PreloaderController<SlotPreloaderResult>.CompleteResult)
                Process((PreloaderController<SlotPreloaderResult>.CompleteResult)result);
        }

        /// <summary>
        /// The top panel is built first because the slot controller needs its FreeSpinIndicator.
        /// The slot controller then takes the preloader's place, and its result feeds the next
        /// Redirect.
        /// </summary>
        private async void Process(PreloaderController<SlotPreloaderResult>.CompleteResult result)
        {
            await RunSafe(async () =>
            {
                _topPanelController = await InitTopPanelController();
                _slotController = await InitSlotController(result.PreloaderResult, _topPanelController.FreeSpinIndicator);
                InitPushWithCouponController();
                AddController(_topPanelController);
                RemoveAndAdd(result.Controller, _slotController);
                Redirect(await _slotController.SlotResult);
            });
        }

        /// <summary>
        /// Stop leaves for the arena and ToBonusGame starts the bonus preloader; any other slot
        /// result is ignored.
        /// </summary>
        private void Redirect(SlotController.ResultBase result)
        {
            if (result is SlotController.StopResult)
            {
                BackToArena(room: Room);
                return;
            }

            if (result is SlotController.ToBonusGameResult)
                Process((SlotController.ToBonusGameResult)result);
        }

        /// <summary>
        /// The invisible overlay stays up only while the bonus preloader is built and the slot and
        /// top panel are stopped. The slot controller is stopped, not removed, so it can be
        /// restarted after the bonus. A strategy carried by the result wins; otherwise one is built
        /// from the game id, IsRestored and the spin response.
        /// </summary>
        private async void Process(SlotController.ToBonusGameResult result)
        {
            await RunSafe(async () =>
            {
                BonusPreloaderController preloaderController;
                using (_invisibleOverlayFactory.Show(ViewContext))
                {
                    preloaderController = await _controllerContext.CreateEx<BonusPreloaderController>()
                        .WithContext(ViewContext.CreateChild())
                        .WithCanvas(_gameView)
                        .Set(c => c.ResourceManager = _preloadeResourceManager)
                        .Set(c => c.Strategy = result.PreloaderStrategy ?? _bonusPreloaderStrategy.CreateStrategy(GameInfo.GameId, result.IsRestored, result.SpinResponse))
                        .BuildAsync();

                    _topPanelController.Stop();
                    _slotController.Stop();
                    AddController(preloaderController);
                }

                // Awaited outside the using block, so the overlay is gone before the preload
                // finishes.
                Redirect(await preloaderController.PreloaderResult);
            });
        }

        /// <summary>
        /// Cancel leaves for the arena, Stop returns to the paused slot, and Complete starts the
        /// bonus game.
        /// </summary>
        private void Redirect(BonusPreloaderController.ResultBase result)
        {
            if (result is BonusPreloaderController.CancelResult)
            {
                BackToArena(room: Room);
                return;
            }

            if (result is BonusPreloaderController.StopResult)
            {
                Process((BonusPreloaderController.StopResult)result);
                return;
            }

            if (result is BonusPreloaderController.CompleteResult)
                Process((BonusPreloaderController.CompleteResult)result);
        }

        /// <summary>
        /// The bonus game replaces the preloader and the top panel comes back, while the slot
        /// controller stays stopped until the bonus game ends.
        /// </summary>
        private async void Process(BonusPreloaderController.CompleteResult result)
        {
            await RunSafe(async () =>
            {
                var bonusGameController = await _controllerContext.CreateEx<BonusGameController>()
                    .WithContext(ViewContext.CreateChild())
                    .WithCanvas(_gameView)
                    .Set(c => c.GameParams = result.PreloaderResult)
                    .Set(c => c.GameId = GameInfo.GameId)
                    .BuildAsync();

                RemoveAndAdd(result.Controller, bonusGameController);
                _topPanelController.Start();
                Redirect(await bonusGameController.BonusResult);
            });
        }

        /// <summary>
        /// Used when bonus preloading stops without a game: the preloader is removed, the slot and
        /// top panel restart, and the slot gets an empty bonus result (0 win, default WinType, 0
        /// free spins).
        /// </summary>
        private async void Process(BonusPreloaderController.StopResult result)
        {
            await RunSafe(async () =>
            {
                RemoveController(result.Controller);
                _topPanelController.Start();
                _slotController.Start();
                _slotController.SetBonusResult(0d, default(WinType), 0);
                Redirect(await _slotController.SlotResult);
            });
        }

        /// <summary>
        /// Stop leaves for the arena, Complete returns to the slot, and ReplayBonus loads the bonus
        /// again.
        /// </summary>
        private void Redirect(BonusGameController.ResultBase result)
        {
            if (result is BonusGameController.StopResult)
            {
                BackToArena(room: Room);
                return;
            }

            if (result is BonusGameController.CompleteResult)
            {
                Process((BonusGameController.CompleteResult)result);
                return;
            }

            if (result is BonusGameController.ReplayBonusResult)
                Process((BonusGameController.ReplayBonusResult)result);
        }

        /// <summary>
        /// The top panel was already restarted when the bonus game began, so only the slot restarts
        /// here, receiving the bonus's TotalWin, WinType and FreeSpinsCount.
        /// </summary>
        private async void Process(BonusGameController.CompleteResult result)
        {
            await RunSafe(async () =>
            {
                RemoveController(result.Controller);
                _slotController.Start();
                _slotController.SetBonusResult(result.TotalWin, result.WinType, result.FreeSpinsCount);
                Redirect(await _slotController.SlotResult);
            });
        }

        /// <summary>
        /// Unlike the first bonus entry, the strategy is always built fresh with isRestored false.
        /// The bonus game is swapped straight for the new preloader, whose result goes through the
        /// same Redirect, so replays can repeat any number of times.
        /// </summary>
        private async void Process(BonusGameController.ReplayBonusResult result)
        {
            await RunSafe(async () =>
            {
                BonusPreloaderController preloaderController;
                using (_invisibleOverlayFactory.Show(ViewContext))
                {
                    preloaderController = await _controllerContext.CreateEx<BonusPreloaderController>()
                        .WithContext(ViewContext.CreateChild())
                        .WithCanvas(_gameView)
                        .Set(c => c.ResourceManager = _preloadeResourceManager)
                        .Set(c => c.Strategy = _bonusPreloaderStrategy.CreateStrategy(GameInfo.GameId, false, result.SpinResponse))
                        .BuildAsync();

                    _topPanelController.Stop();
                    RemoveAndAdd(result.Controller, preloaderController);
                }

                Redirect(await preloaderController.PreloaderResult);
            });
        }

        /// <summary>
        /// The slot controller shares this controller's ViewContext instead of a child one. The
        /// FreeSpinIndicator setter runs after Params is assigned, because it writes into
        /// Params.GameEnvironment.
        /// </summary>
        private Task<SlotController> InitSlotController(SlotPreloaderResult preloaderResult, FreeSpinIndicator freeSpinIndicator)
        {
            return _controllerContext.CreateEx<SlotController>()
                                                .WithContext(ViewContext)
                                                .WithCanvas(_gameView)
                                                .Set(c => c.Params = preloaderResult)
                                                .Set(c => c.Params.GameEnvironment.FreeSpinIndicator = freeSpinIndicator)
                                                .Set(c => c.GameId = GameInfo.GameId)
                                                .Set(c => c.GameInfo = GameInfo)
                                                .Set(c => c.ContestId = ContestId)
                                                .BuildAsync();
        }

        #endregion HandleEventAsync

        #region Complete

        /// <summary>
        /// The overlay is shown only on the first call and reused after that. With no arguments the
        /// result carries the default destination, ArenaRoom.Default and 0 free spins.
        /// </summary>
        private void BackToArena(ArenaDestination destination = default(ArenaDestination), ArenaRoom room = ArenaRoom.Default, int freeSpinsCount = 0)
        {
            _overlay = _overlay ?? _overlayFactory.Show(ViewContext);
            Complete(new BackToArenaResult(this, destination, room, freeSpinsCount));
        }

        public void Cancel()
        {
            BackToArena(room: Room);
        }

        /// <summary>
        /// GameCompleteEvent is dispatched on every call, even a repeated one, but TrySetResult
        /// keeps the first result, so a later BackToArena after a LoginResult still leaves
        /// GameResult as LoginResult.
        /// </summary>
        private void Complete(ResultBase result)
        {
            if (_completeResultType != null)
            {
                Log.Warn(LogCategory.Core | LogCategory.Machine, string.Format("Trying to set result {0} when it is already set to {1}", result.GetType().FullName, _completeResultType.FullName));
            }
            else
            {
                _completeResultType = result.GetType();
                Log.Info(LogCategory.Core | LogCategory.Machine, string.Format("Completing controller with result {0}", _completeResultType.FullName));
            }

            DispatchDivingEvent(GameCompleteEvent.Default);
            _gameResult.TrySetResult(result);
        }

        #endregion Complete

        #region AddControllers

        /// <summary>
        /// Shares this controller's ViewContext and lives as a plain child controller for the whole
        /// session.
        /// </summary>
        private void InitPushWithCouponController()
        {
            var tournamaniaController = _controllerContext.CreateEx<PushWithCouponController>().WithContext(ViewContext).Build();

            AddController(tournamaniaController);
        }

        #endregion AddControllers

        #region BuildContent

        /// <summary>
        /// Without a "common" entry nothing moves. Otherwise the "loading", "slot" and "bonus"
        /// managers, where present, are moved from the root to sit under common.
        /// </summary>
        private void BuildContentHierarchy(ResourceHierarchyHolder resourceHolder)
        {
            IHierarchicContentManager curCommon;
            if (!resourceHolder.Map.TryGetValue("common", out curCommon))
                return;

            AddToCommon("loading", resourceHolder.Map, resourceHolder.Root, curCommon);
            AddToCommon("slot", resourceHolder.Map, resourceHolder.Root, curCommon);
            AddToCommon("bonus", resourceHolder.Map, resourceHolder.Root, curCommon);
        }

        /// <summary>
        /// A missing key leaves loading null, so nothing is moved; the variable name is the same
        /// for every key.
        /// </summary>
        private void AddToCommon(string key, Dictionary<string, IHierarchicContentManager> map, IHierarchicContentManager root, IHierarchicContentManager common)
        {
            IHierarchicContentManager loading;
            map.TryGetValue(key, out loading);
            if (loading != null)
            {
                root.RemoveChild(loading);
                common.AddChild(loading);
            }
        }

        #endregion BuildContent

        #region RegisterTypes

        /// <summary>
        /// Registrations are collected in a fresh builder and then written into the existing
        /// registry with Update, so every later resolve in this context sees them. IGameApi and
        /// BetManager are resolved by key from GameInfo.ApiType, once per lifetime scope.
        /// </summary>
        private void RegisterTypes()
        {
            var builder = new ContainerBuilder();
            RegisterServices(builder);
            RegisterViews(builder);
            builder.Register<IGameApi>(ctx => ctx.ResolveKeyed<IGameApi>(GameInfo.ApiType)).As<IGameApi>().InstancePerLifetimeScope();
            builder.Register<BetManager>(ctx => ctx.ResolveKeyed<BetManager>(GameInfo.ApiType)).As<BetManager>().InstancePerLifetimeScope();
            builder.RegisterType<BetCalculator>();
            builder.RegisterInstance(new MachineResourceFactory(_resourceHolder.Map, GameInfo.GameId));
            builder.RegisterType<MachinesEventAggregator>().InstancePerLifetimeScope();

            // The slot's component list comes from the slot factory's data for this game id.
            IEnumerable<ComponentType> componentTypes = _slotFactory.GetSlotData(GameInfo.GameId).ComponentsTypes;
            RegisterSlotComponents(builder, componentTypes);
            RegisterMiniGames(builder);

            builder.Update(_componentContext.ComponentRegistry);
        }

        /// <summary>
        /// Controllers are marked ExternallyOwned, so the container leaves their disposal to their
        /// callers. Shared machine services get one instance per lifetime scope, and the content
        /// provider is built from the hierarchy for this game id and its IsEmbedded flag.
        /// </summary>
        private void RegisterServices(ContainerBuilder builder)
        {
            builder.RegisterGeneric(typeof(PreloaderController<>)).ExternallyOwned();
            builder.RegisterType<SlotController>().ExternallyOwned();
            builder.RegisterType<BonusGameController>().ExternallyOwned();
            builder.RegisterType<Machines.Controllers.Popups.MegaWin.MegaWinController>().ExternallyOwned();
            builder.RegisterType<AutospinFeature>().InstancePerLifetimeScope();
            builder.RegisterType<MachinesUIFactory>().InstancePerLifetimeScope();
            builder.Register(ctx => new MachinesContentProvider(ctx.Resolve<Machines.Load.GameContentProvider>().CreateContentHierarchy(GameInfo.GameId, GameInfo.IsEmbedded))).InstancePerLifetimeScope();
            builder.RegisterType<MachinesResourceFactory>().InstancePerLifetimeScope();
            builder.RegisterType<MachinesSceneFactory>().InstancePerLifetimeScope();
            builder.RegisterType<MachineScreenController>().InstancePerLifetimeScope();
            builder.RegisterType<MachinesExecutionStrategies>();
            builder.RegisterType<BalanceCheckController>().ExternallyOwned();
            builder.RegisterType<MiniGameInitializer>().InstancePerLifetimeScope();
            // Resolvable both as itself and through the level-up command interface.
            builder.RegisterType<ShowLevelUpPopupCommand>().AsSelf().As<BRITEVEX.LevelUp.API.Command.IShowLevelUpPopupCommand>();
            builder.RegisterType<RegistrationInfoPopupController<AfterFiveInRowRegistrationInfoForReminderPopup>>().ExternallyOwned();
            builder.RegisterType<RegistrationInfoPopupController<AfterLevelUpRegistrationInfoWithDevicesPopup>>().ExternallyOwned();
        }

        /// <summary>
        /// Every type in the attribute's own assembly that carries MachinesSceneResourceAttribute
        /// is registered as itself.
        /// </summary>
        private void RegisterViews(ContainerBuilder builder)
        {
            builder.RegisterAssemblyTypes(typeof(MachinesSceneResourceAttribute).GetTypeInfo().Assembly)
                .Where(t => t.GetTypeInfo().GetCustomAttributes<MachinesSceneResourceAttribute>().Any()).AsSelf().ExternallyOwned();
        }

        /// <summary>
        /// Each component is exposed under its base type, its own type and its aliases, with
        /// duplicates removed. For example, Type X with BaseType B and aliases [B, A] is registered
        /// as B, X and A.
        /// </summary>
        private void RegisterSlotComponents(ContainerBuilder builder, IEnumerable<ComponentType> types)
        {
            foreach (var type in types)
                builder.RegisterType(type.Type).As(new[] { type.BaseType, type.Type }.Concat(type.AliasTypes).Distinct().ToArray()).InstancePerLifetimeScope().ExternallyOwned();
        }

        /// <summary>
        /// Registers every mini-game type the factory supports, none of them disposed by the
        /// container.
        /// </summary>
        private void RegisterMiniGames(ContainerBuilder builder)
        {
            var miniGameTypes = _miniGameFactory.GetSupportedTypes().ToArray();
            builder.RegisterTypes(miniGameTypes).ExternallyOwned();
        }

        #endregion RegisterTypes

        #region Results

        /// <summary>
        /// Every session outcome derives from this and carries the controller that produced it.
        /// </summary>
        public abstract class ResultBase : ControllerResultBase
        {
            protected ResultBase(MachineGameController controller)
                : base(controller)
            {
            }
        }

        /// <summary>
        /// Destination and Room are fixed at construction; FreeSpinsCount stays writable.
        /// </summary>
        public class BackToArenaResult : ResultBase
        {
            public readonly ArenaDestination Destination;
            public readonly ArenaRoom Room;
            public int FreeSpinsCount;

            public BackToArenaResult(MachineGameController controller, ArenaDestination destination, ArenaRoom room, int freeSpinsCount)
                : base(controller)
            {
                Destination = destination;
                Room = room;
                FreeSpinsCount = freeSpinsCount;
            }
        }

        /// <summary>
        /// Carries the next game's model in GameId; ContestId is -1 when the caller gives none.
        /// </summary>
        public class SwitchToGameResult : ResultBase
        {
            public readonly GameModel GameId;
            public readonly long ContestId;

            public SwitchToGameResult(MachineGameController controller, GameModel gameId, long contestId = -1)
                : base(controller)
            {
                GameId = gameId;
                ContestId = contestId;
            }
        }

        /// <summary>
        /// Produced from a LoginEvent, carrying the user info that came with it.
        /// </summary>
        public class LoginResult : ResultBase
        {
            public readonly SocialNetworkUserInfo SocialNetworkUserInfo;

            public LoginResult(MachineGameController controller, SocialNetworkUserInfo socialNetworkUserInfo)
                : base(controller)
            {
                SocialNetworkUserInfo = socialNetworkUserInfo;
            }
        }

        /// <summary>
        /// Produced from any LogoutEvent and carries no data.
        /// </summary>
        public class LogoutResult : ResultBase
        {
            public LogoutResult(MachineGameController controller)
                : base(controller)
            {
            }
        }

        #endregion Results
    }
}
