/*
 * Runs the arena lobby screen as an abstract controller. It builds the arena's canvases and child
 * controllers, wires them to event-bus topics and remote download queues, and finishes by handing
 * a navigation result to whoever awaits CompleteTask. OnInitialize creates the view context, touch
 * hook and panels in a fixed order. OnStart attaches the snapshot node to the canvas and queues
 * the subclass's RunFlow on the game thread, while OnStop and OnDispose detach what was attached.
 * Subclasses decide which entry and return flows run, composing them from the protected step
 * methods further down. Room switches, game switches and machine lookups all end in Complete,
 * which keeps only the first result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Core;
using Core.Controllers.Infra;
using Core.Controllers.Infra.Events;
using Core.Core.Utils;
using Core.Core.Utils.Events;
using Core.Utils;
using EventBus;
using EventBus.Extensions;
using JsonParser;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Scene.V3;
using Evtero.Threading;
using Evtero.Utils;
using Nito.AsyncEx;
using RemoteResources;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Semaphore;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.Adventures.Events;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Arena.Arena.Commands;
using BRITEVEX.Arena.Arena.Deeplink;
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using BRITEVEX.Arena.Arena.Features;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Arena.SideMenu;
using BRITEVEX.Arena.Arena.Tournamania;
using BRITEVEX.Arena.Bootstrap;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Arena.FriendScoreboard;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Panels.Bonus;
using BRITEVEX.Arena.Panels.Bonus.Coins;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using BRITEVEX.Arena.Panels.Promotion.Top;
using BRITEVEX.Arena.Panels.TopPanelParts.Events;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.CommonViews.CoinsAnimation;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.EventBusExtensions.Commands;
using SM.GeneralDataProtectionRegulation.Controller;
using BRITEVEX.Games.API.Events;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Gifts.API.Contracts.Command;
using BRITEVEX.Gifts.API.Model;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Jackpot.API.Parameters;
using BRITEVEX.Jackpot.API.Proxy;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.PiggyBank.API.Command;
using BRITEVEX.PiggyBank.API.Service;
using BRITEVEX.Promotions;
using BRITEVEX.RegistrationReminders.API.Command.Params;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using SM.RestoreYourBalance.Controller;
using SM.Segmentation.API;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.ApplicationLoading;
using BRITEVEX.Shared.ChoosePromoAfterPurchase;
using BRITEVEX.Shared.Collectibles;
using BRITEVEX.Shared.Collectibles.Event;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.EmailReminder;
using BRITEVEX.Shared.GeneralDataProtectionRegulation.Controller;
using BRITEVEX.Shared.InApp;
using BRITEVEX.Shared.Journey;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.Payments.Service.Recovery;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.UserBonuses;
using BRITEVEX.StampCards.Api;
using BRITEVEX.Tournamania.View;
using BRITEVEX.Trs.API.Contracts;
using BRITEVEX.SlotoCards.API.Service;
using BRITEVEX.SlotoCards.ChoosePackage.Command;
using BRITEVEX.SlotoCards.Command;
using BRITEVEX.SlotoCards.Controller;
using BRITEVEX.SlotoCards.WildCard.Command;
using BRITEVEX.SlotoCardsV2.API.WildCard;
using BRITEVEX.TextResources;
using BRITEVEX.Tutorial.Api.Command;
using XLog;

namespace BRITEVEX.Arena.Arena.Arena.Facelift
{
    using Game = Evtero.Game;
    using ICollectiblesService = BRITEVEX.SlotoCards.API.Service.ICollectiblesService;
    using SwitchGameEvent = BRITEVEX.Games.API.Events.SwitchGameEvent;
    using GameModel = BRITEVEX.Shared.Common.Model.GameModel;
    using ArenaRoom = BRITEVEX.Contracts.Arena.ArenaRoom;
    using ArenaDestination = BRITEVEX.Contracts.Arena.ArenaDestination;
    using TournamaniaGenericPopup = BRITEVEX.Machines.Tournamania.View.TournamaniaGenericPopup;
    /// <summary>
    /// Abstract base for the arena screen. The CommandFactory property satisfies
    /// ICommandFactoryAware by returning the injected factory. Subclasses provide the flows
    /// declared under Overridables, and this class supplies the panels, subscriptions and step
    /// methods those flows are built from.
    /// </summary>
    public abstract class FaceliftArenaController : UIControllerBase, ICommandFactoryAware
    {
        /// <summary>
        /// Tag under which OnInitialize binds this controller in the modules orchestrator and
        /// OnDispose unbinds it. It also names the parent of in-game notifications and is the
        /// source passed with social login parameters.
        /// </summary>
        private const string ParentName = "ArenaController";

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(FaceliftArenaController));

        /// <summary>
        /// Exposed to subclasses. Here it logs the loading-funnel events, machine download success
        /// and failure events, and the classic room start event.
        /// </summary>
        protected readonly RenvatraAnalytics RenvatraAnalytics;

        private readonly Game _game;
        private readonly ICommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        private readonly IBalanceProvider _balanceProvider;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly ITrsSessionStateProvider _trsSessionStateProvider;
        private readonly IGamerSettings _gamerSettings;
        private readonly IAppSettings _settings;
        private readonly IAssetsUrlResolver _uriResolver;
        private readonly IControllerFactory _controllerContext;
        /// <summary>
        /// Keyed by integer resource id. OnStart subscribes to its Downloaded and DownloadFailed
        /// events and OnStop removes the same handlers.
        /// </summary>
        private readonly RemoteResourceDownloadQueue<int, RemoteResource> _remoteResourceDownloadQueue;
        /// <summary>
        /// Keyed by string package id. Its handlers map a package back to a resource id through
        /// _remoteGameAssetsManager before treating it as a game download.
        /// </summary>
        private readonly RemoteResourceDownloadQueue<string, RemoteAssetsPackage> _remoteAssetsDownloadQueue;
        private readonly RemoteGameAssetsManager _remoteGameAssetsManager;
        private readonly DynamicConfig.IDynamicConfig _dynamicConfig;
        private readonly ViewContext.Factory _viewContextFactory;
        private readonly IPiggyBankService _piggyBankService;
        private readonly IPersonalOffersService _personalOffersService;
        private readonly IPushService _pushService;
        private readonly EmailReminderService _emailReminderService;
        private readonly TouchHook.Factory _touchHookFactory;
        private readonly IBoostersService _boostersService;
        private readonly MachinesStatistics _machineStatistics;
        private readonly IAllowNotificationsTrigger _allowNotificationsTrigger;
        private readonly PromotionsUpdateService _promotionsUpdateService;
        private readonly ICollectiblesService _collectiblesService;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly ApplicationLoadingEventAggregator _appLoadingEventAggregator;
        /// <summary>
        /// Not injected: the constructor reads it from _gameSession.Games.Storage. The Navigate*
        /// methods write the target room into it before completing the controller.
        /// </summary>
        private readonly GamesRepositoryStorage _gamesRepositoryStorage;
        /// <summary>
        /// Arena components that InitComponents wires up only after OnStart has fetched the ace
        /// machine data. OnStop detaches their close and show/hide handlers again.
        /// </summary>
        private readonly IEnumerable<IArenaComponent> _arenaExtenders;
        private readonly IEventBusService _eventBusService;
        private readonly ModulesOrchestrator _orchestrator;
        private readonly RestoreJackpotProxy _restoreJackpotProxy;
        private readonly GenericCommandProxy _genericProxy;
        /// <summary>
        /// Created from _game in the constructor instead of being injected. It supplies every
        /// canvas used here, and OnDispose disposes it.
        /// </summary>
        private readonly ArenaCanvasProvider _arenaCanvasProvider;
        private readonly IStampCardsStarter _stampCardsStarter;
        private readonly IApplicationStateHolder _applicationStateHolder;
        private readonly IFeatureProvider _featureProvider;
        private readonly IArenaControllerFactory _arenaControllerFactory;
        private readonly ILoginModeProvider _loginModeProvider;
        private readonly IPaymentsRecoveryRunService _paymentsRecoveryRunService;

        /// <summary>
        /// Receives the navigation result through TrySetResult in Complete. CompleteTask exposes
        /// its task to the owner that waits for the arena to finish.
        /// </summary>
        private readonly TaskCompletionSource<ArenaControllerResults.ResultBase> _completeSource =
            new TaskCompletionSource<ArenaControllerResults.ResultBase>();

        /// <summary>
        /// Holds the handles returned by InitSubscriptions so that OnDispose can dispose all of
        /// them at once.
        /// </summary>
        private readonly List<IDisposable> _eventSubscriptions = new List<IDisposable>();

        /// <summary>
        /// Created with one slot in the constructor. It is used only by ShowTournamania.
        /// </summary>
        private readonly AsyncSemaphore _semaphore;

        /// <summary>
        /// Stays null until Complete first runs, then holds that result's type so that later calls
        /// can log which result was already chosen.
        /// </summary>
        private Type _completeResultType;

        /// <summary>
        /// Stores the injected services. Three members are built here: the games repository storage
        /// is read from the session, the canvas provider is created from the game, and the
        /// single-slot semaphore is created for ShowTournamania.
        /// </summary>
        protected FaceliftArenaController(Game game, RenvatraAnalytics renvatraAnalytics,
            ICommandFactory commandFactory, GameSession gameSession,
            IBalanceProvider balanceProvider, IUserInfoProvider userInfoProvider,
            ITrsSessionStateProvider trsSessionStateProvider, IGamerSettings gamerSettings,
            IAppSettings settings, IAssetsUrlResolver uriResolver,
            IUIFactory uiFactory, IControllerFactory controllerContext, IOverlayFactory overlayFactory,
            RemoteResourceDownloadQueue<int, RemoteResource> remoteResourceDownloadQueue,
            RemoteResourceDownloadQueue<string, RemoteAssetsPackage> remoteAssetsDownloadQueue,
            RemoteGameAssetsManager remoteGameAssetsManager,
            DynamicConfig.IDynamicConfig dynamicConfig, ViewContext.Factory viewContextFactory,
            IPiggyBankService piggyBankService, IPersonalOffersService personalOffersService,
            IPushService pushService, EmailReminderService emailReminderService,
            TouchHook.Factory touchHookFactory, MachinesStatistics machinesStatistics,
            IBoostersService boostersService,
            IAllowNotificationsTrigger allowNotificationsTrigger,
            PromotionsUpdateService promotionsUpdateService,
            ICollectiblesService collectiblesService,
            IRemoteAssetsHandler assetsHandler,
            ApplicationLoadingEventAggregator appLoadingEventAggregator,
            IEnumerable<IArenaComponent> extenders,
            IEventBusService eventBusService,
            ModulesOrchestrator orchestrator,
            RestoreJackpotProxy restoreJackpotProxy,
            GenericCommandProxy genericProxy,
            IStampCardsStarter stampCardsStarter,
            IApplicationStateHolder applicationStateHolder,
            IFeatureProvider featureProvider,
            IArenaControllerFactory arenaControllerFactory,
            ILoginModeProvider loginModeProvider,
            IPaymentsRecoveryRunService paymentsRecoveryRunService)
            : base(uiFactory, overlayFactory)
        {
            _game = game;
            RenvatraAnalytics = renvatraAnalytics;
            _commandFactory = commandFactory;
            _gameSession = gameSession;
            _balanceProvider = balanceProvider;
            _userInfoProvider = userInfoProvider;
            _trsSessionStateProvider = trsSessionStateProvider;
            _gamerSettings = gamerSettings;
            _settings = settings;
            _uriResolver = uriResolver;
            _controllerContext = controllerContext;
            _remoteResourceDownloadQueue = remoteResourceDownloadQueue;
            _remoteAssetsDownloadQueue = remoteAssetsDownloadQueue;
            _remoteGameAssetsManager = remoteGameAssetsManager;
            _dynamicConfig = dynamicConfig;
            _viewContextFactory = viewContextFactory;
            _piggyBankService = piggyBankService;
            _personalOffersService = personalOffersService;
            _pushService = pushService;
            _emailReminderService = emailReminderService;
            _touchHookFactory = touchHookFactory;
            _machineStatistics = machinesStatistics;
            _boostersService = boostersService;
            _allowNotificationsTrigger = allowNotificationsTrigger;
            _promotionsUpdateService = promotionsUpdateService;
            _collectiblesService = collectiblesService;
            _assetsHandler = assetsHandler;
            _appLoadingEventAggregator = appLoadingEventAggregator;
            _gamesRepositoryStorage = _gameSession.Games.Storage;
            _arenaExtenders = extenders;
            _eventBusService = eventBusService;
            _orchestrator = orchestrator;
            _restoreJackpotProxy = restoreJackpotProxy;
            _genericProxy = genericProxy;
            _arenaCanvasProvider = new ArenaCanvasProvider(_game);
            _stampCardsStarter = stampCardsStarter;
            _applicationStateHolder = applicationStateHolder;
            _featureProvider = featureProvider;
            _arenaControllerFactory = arenaControllerFactory;
            _loginModeProvider = loginModeProvider;
            _paymentsRecoveryRunService = paymentsRecoveryRunService;
            _semaphore = new AsyncSemaphore(1);
        }

        /// <summary>
        /// Must be assigned before OnInitialize. InitBottom and InitTopPanel take their panel
        /// controllers from it, and OnInitialize discards it right after those two calls.
        /// </summary>
        public ArenaLoadJob LoadJob;

        /// <summary>
        /// Root node of the arena's view context. OnStart adds it to Canvas, OnStop removes it, and
        /// the scoreboard fade builds its showing behaviour on it.
        /// </summary>
        private SnapshotBackNode _snapshotBack;

        private ContainerNode _topPanelCanvas;

        private ContainerNode _arenaCanvas;

        private ContainerNode _bottomPanelCanvas;

        private ContainerNode _viewContextCanvas;

        private ContainerNode _behindTopPanelCanvas;

        private ContainerNode _topMostViewCanvas;

        private ContainerNode _arenaSideMenuCanvas;

        private TouchHook _arenaTouchHook;
        /// <summary>
        /// Where the user arrived from. It is passed to the games controller, the top panel, the
        /// promotions panel and the tooltip controller, and it sets the argument
        /// ProcessEmailReminder passes to ShouldInArena.
        /// </summary>
        public ArenaNavigationSource UserCameFromSource;
        /// <summary>
        /// Never assigned in this class. It selects the side-menu feature, decides whether a back
        /// button appears, decides whether room events navigate or just scroll, and is sent as an
        /// integer to the jackpot restore.
        /// </summary>
        public ArenaRoom Room;
        /// <summary>
        /// Copied onto every arena component in InitComponents.
        /// </summary>
        public ArenaDestination Destination;
        /// <summary>
        /// A positive value makes ProcessDeeplinks do nothing. A deeplink whose result is
        /// CollectFreeSpins stores its amount here.
        /// </summary>
        public long FreeSpinsAmount;

        private FaceliftTopPanelController _faceliftTopPanelController;
        private FaceliftBottomPanelController _bottomPanelController;
        /// <summary>
        /// Non-null only while a Tournamania popup is open or being shown.
        /// OnTournamaniaOpenRequested ignores requests while it is set, and ShowTournamaniaPanel
        /// clears it after the popup closes.
        /// </summary>
        private TournamaniaPopupController _tournamaniaController;
        private TopPanelAllPromotionsController _topPanelPromotionController;
        private ContainerNode _rootArenaView;
        private BonusController _bonusController;
        private ArenaSideMenuController _arenaSideMenuController;
        private FeatureIconEventHandlerController _featureEventHandlerController;
        private FaceliftSpecialBonusTooltipsController _bottomPanelSpecialBonusTooltipController;
        private ArenaGamesController _arenaGamesController;
        private InAppMessageController _inAppMessageController;
        private CollectGiftCoinsBonusController _giftCoinsBonusController;
        private JourneyMonitorController _journeyMonitorController;
        private ChoosePromoAfterPurchaseController _choosePromoAfterPurchaseController;
        /// <summary>
        /// Re-entry guard for OnConnectToFacebook, so a second tap during a running social login
        /// returns immediately.
        /// </summary>
        private bool _isFacebookLoginProcess;

        private FriendScoreboardController _friendScoreboardController;

        /// <summary>
        /// The snapshot showing behaviour created by ScoreboardFadeInOnce. It is disposed when the
        /// fade ends, or in OnDispose if the fade is still active.
        /// </summary>
        private IDisposable _scoreboardShowingDisposable;
        /// <summary>
        /// True between ScoreboardFadeInOnce and ScoreboardFadeOutOnce. Both methods check it, so
        /// repeated requests in the same direction do nothing.
        /// </summary>
        private bool _fadedForScoreboard;
        /// <summary>
        /// Read from the "lobby:vip_lobby" dynamic config key during OnInitialize and passed to the
        /// games controller in InitArena.
        /// </summary>
        private bool _isVipLobby;

        public Task<ArenaControllerResults.ResultBase> CompleteTask
        {
            get { return _completeSource.Task; }
        }

        public ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        #region Overridables

        /// <summary>
        /// Subclasses define the navigation flows here. The protected methods in the View context
        /// commands region are the building blocks they combine.
        /// </summary>
        protected abstract Task RunFlow();

        public abstract Task FromLoginToArena();

        protected abstract Flow FromGameToArenaFlow();

        protected abstract Flow FromGameToClassicRoomFlow();

        protected abstract Task FromArenaToClassicRoom();

        protected abstract Task FromClassicRoomToArena();

        protected abstract Flow FromGameToFavoritesFlow();

        protected abstract Task FromArenaToFavorites();

        #endregion

        #region Init/Deinit

        /// <summary>
        /// Builds the whole arena synchronously. The order matters: the canvases and ViewContext
        /// must exist before any Init* call, and several Init* calls read fields set by earlier
        /// ones.
        /// </summary>
        protected override void OnInitialize()
        {
            // Logged with LogEventForce before any timing starts, marking the start of the loading
            // funnel and timer named "loading".
            RenvatraAnalytics.LogEventForce(
                RenvatraAnalytics
                    .CreateEventBuilder(ES.Event("ARENA_INITIALIZATION_STARTED"))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build()
            );

            // Everything inside the using block is counted as arena initialization time by
            // LoadingTimeTracker.
            using (LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.FaceliftArenaControllerOnInitialize))
            {
                _orchestrator.BindControllerToTag(this, ParentName);

                _isVipLobby = _dynamicConfig.Get<bool>("lobby:vip_lobby");

                _snapshotBack = _arenaCanvasProvider.SnapshotBack;
                _rootArenaView = _arenaCanvasProvider.ArenaRoot;

                // Only the canvases needed up front are fetched here. The bottom panel, top panel
                // and side-menu canvases are fetched by their own Init methods.
                _arenaCanvas = _arenaCanvasProvider.GetCanvas(CanvasType.Arena);
                _behindTopPanelCanvas = _arenaCanvasProvider.GetCanvas(CanvasType.AboveArena);
                _viewContextCanvas = _arenaCanvasProvider.GetCanvas(CanvasType.ViewContext);
                _topMostViewCanvas = _arenaCanvasProvider.GetCanvas(CanvasType.TopMost);

                // The view context sits on the snapshot back node, and nearly every child
                // controller created below receives it.
                ViewContext = _viewContextFactory.Invoke(_snapshotBack, "Arena");
                // The touch hook lives on the top-most canvas. It is stored in PropertyHolder
                // under the TouchHook type and also handed to the games, panel and side-menu
                // controllers.
                _arenaTouchHook = _touchHookFactory.Invoke("ArenaTouchHook", _topMostViewCanvas);
                PropertyHolder.Set<TouchHook>(typeof(TouchHook), _arenaTouchHook);

                // InitBottom must run before InitScoreboard, which uses the bottom panel's
                // placeholder. InitTopPanel must run before SetupBackToDefaultRoomButton, which
                // uses the top panel's back action. InitSideMenu needs the touch hook created
                // above.
                InitArena();
                InitBottom();
                InitTopPanel();
                InitSideMenu();

                // Called only after InitBottom and InitTopPanel have taken LoadJob.Bottom and
                // LoadJob.TopFacelift.
                LoadJob.Discard();

                // The friend scoreboard, arena progress badge and choose-promo controllers are
                // created only when their segment features are enabled.
                if (_featureProvider.IsSegmentIdEnabled(GameFeature.ENABLE_FRIEND_LEADERBOARD))
                {
                    InitScoreboard();
                }

                InitCollectibles();
                if (_featureProvider.IsSegmentIdEnabled(GameFeature.EnableArenaProgressBadge))
                {
                    InitJourneyPopupController();
                }

                if (_featureProvider.IsSegmentIdEnabled(GameFeature.EnableChoosePromoAfterPurchase))
                {
                    InitChooseYourPromoAfterPurchaseController();
                }

                InitInAppsController();
                InitInGameNotifications();
                InitRestoreYourBalance();

                InitStampCards();

                // Marks the application as being in the lobby before feature clicks are hooked up
                // and the loading step is reported.
                _applicationStateHolder.ApplicationState = ApplicationState.Lobby;

                InitFeatureClickHandling();
                // Shows a back button wired to NavigateToDefaultRoom when the arena opens in any
                // room other than the default.
                SetupBackToDefaultRoomButton();

                _appLoadingEventAggregator.UpdateLoadingProgress.Raise(ApplicationLoadingStep.LobbyInitialized);

                InitSubscriptions();

                InitOnBoardingTutorial();

                // Published twice: once as a plain notification and once carrying the view context
                // with the games controller's icon view-model builder. InitArena must therefore
                // have run before this point.
                _eventBusService.PublishSimple("SM.Arena", "FaceliftArenaInitialized");
                _eventBusService.Publish("SM.Arena", "FaceliftArenaInitialized",
                    new Tuple<IViewContext, IGameIconViewModelBuilder>(ViewContext,
                        _arenaGamesController.GameIconViewModelBuilder));
                _eventBusService.Publish("SM.Arena", "SceneInitialized", ViewContext);
            }
        }

        /// <summary>
        /// Each subscription handle goes into _eventSubscriptions so that OnDispose can release all
        /// of them together.
        /// </summary>
        private void InitSubscriptions()
        {
            _eventSubscriptions.Add(_eventBusService.SubscribeSimple(
                "SM.Tournamania", "OpenTournamania",
                OnTournamaniaOpenRequested));

            _eventSubscriptions.Add(_eventBusService.Subscribe<SwitchGameEvent>(
                "SM.Shared:Games", "SwitchGame",
                OnSwitchGame));

            _eventSubscriptions.Add(_eventBusService.SubscribeSimple(
                "SM.SlotoCards", "SlotoCardsChoosePackage",
                OnSlotoCardsChoosePackage));

            _eventSubscriptions.Add(_eventBusService.Subscribe<List<string>>(
                "SM.SlotoCards", "SlotoCardsWildCard",
                OnSlotoCardsWildCard));
            
            // The payload is deserialized into SkuManiaMachinesDto before
            // OnSkuManiaMachinesReceived sees it.
            _eventSubscriptions.Add(_eventBusService.SubscribeDeserializableData<Contracts.SkuManiaMachinesDto>(
                "SM.Arena", "SkuManiaMachines",
                OnSkuManiaMachinesReceived));
        }

        /// <summary>
        /// Ignores a null response or a response without a machine list. Otherwise it hands the
        /// session's games a machine-to-asset id map.
        /// </summary>
        private void OnSkuManiaMachinesReceived(Contracts.SkuManiaMachinesDto response)
        {
            if (response == null || response.Machines == null)
            {
                return;
            }
            
            // For example, machines {MachineId 5, AssetId 12} and {MachineId 7, AssetId 30} become
            // the map {5→12, 7→30}. ToDictionary throws if two entries share a MachineId.
            var ids = response.Machines.ToDictionary(m => m.MachineId, m => m.AssetId);
            _gameSession.Games.UpdateSkuManiaMachineGames(ids);
        }
        #region Onboarding

        /// <summary>
        /// TryGet means the onboarding tutorial runs only when a tutorial command is registered;
        /// otherwise this step does nothing.
        /// </summary>
        private void InitOnBoardingTutorial()
        {
            if (_commandFactory.TryGet<IShowTutorialCommand>(out var command))
            {
                command.Execute("OnBoarding", this);
            }
        }
        #endregion

        /// <summary>
        /// Ends the arena with an OpenGameResult carrying the switch event and the current room.
        /// Room is cast to the enum type the results expect.
        /// </summary>
        private void OnSwitchGame(SwitchGameEvent e)
        {
            Complete(new ArenaControllerResults.OpenGameResult(this, e, (BRITEVEX.Arena.Arena.Arena.ArenaRoom)Room));
        }
        
        /// <summary>
        /// Runs the package selection flow with this controller as owner.
        /// </summary>
        private async void OnSlotoCardsChoosePackage()
        {
            await _commandFactory.Get<RunSlotoCardsChoosePackageFlowCommand>().Execute(this);
        }
        
        /// <summary>
        /// With the SlotoCardsV2 feature enabled, the game ids go to the SlotoCardsV2 module over
        /// the generic proxy in GameStart mode. Otherwise the wild-card flow command receives them
        /// directly.
        /// </summary>
        private async void OnSlotoCardsWildCard(List<string> gameIds)
        {
            if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.SlotoCardsV2))
            {
                var showWildCardContext = new ShowWildCardContext(
                    ViewContext, WildCardPlayMode.GameStart, gameIds);
                await _genericProxy.Execute("SM.SlotoCardsV2", "ShowWildCard", showWildCardContext);
            }
            else
            {
                await _commandFactory.Get<RunSlotoCardsAllWildCardsFlowCommand>().Execute(this, gameIds);
            }
        }

        /// <summary>
        /// Lets the owner wait until the games controller created in InitArena has finished its
        /// post-initialization.
        /// </summary>
        public async Task PostInitialize()
        {
            await _arenaGamesController.PostInitializeTask;
        }

        /// <summary>
        /// Runs from OnStart after the ace machine update. It gives each component the view
        /// context, destination, stop token and show/hide/close callbacks, initializes its
        /// controller, assigns the canvas provider, and adds the controller as a child.
        /// </summary>
        private void InitComponents()
        {
            foreach (var extender in _arenaExtenders)
            {
                extender.Controller.SetViewContext(ViewContext);
                extender.ArenaDestination = Destination;
                // Closing requests from a component go through CloseForPanel, which shows a back
                // button tied to the given token source.
                extender.OnClose += CloseForPanel;
                extender.ArenaStopToken = StopToken;
                extender.OnHideUi += OnHideUi;
                extender.OnShowUi += OnShowUi;
                extender.Controller.Initialize();
                extender.Provider = _arenaCanvasProvider;
                AddController(extender.Controller);
            }
        }

        /// <summary>
        /// Restores the arena, bottom panel and side-menu canvases hidden by OnHideUi; the top
        /// panel is never touched. Both handlers need InitBottom and InitSideMenu to have set these
        /// canvases.
        /// </summary>
        private void OnShowUi()
        {
            _arenaCanvas.Visible = true;
            _bottomPanelCanvas.Visible = true;
            _arenaSideMenuCanvas.Visible = true;
        }

        private void OnHideUi()
        {
            _arenaCanvas.Visible = false;
            _bottomPanelCanvas.Visible = false;
            _arenaSideMenuCanvas.Visible = false;
        }

        #region Game download

        /// <summary>
        /// A resource from the id-keyed queue is already a resource id, so it goes straight to
        /// OnGameDownloaded.
        /// </summary>
        private void OnRemoteResourceDownloaded(int resourceId)
        {
            OnGameDownloaded(resourceId);
        }

        /// <summary>
        /// A finished package counts as a game download only if it maps to a positive resource id
        /// whose overall progress equals exactly 1.0. For example, with resource 42 at 0.5 nothing
        /// happens, because other packages of that game are still pending.
        /// </summary>
        private void OnRemoteAssetsDownloaded(string id)
        {
            int resourceId = _remoteGameAssetsManager.GetResourceIdByPackage(id);
            if (resourceId > 0)
            {
                if (_remoteGameAssetsManager.GetDownloadProgress(resourceId).Equals(1.0F))
                {
                    OnGameDownloaded(resourceId);
                }
            }
        }

        /// <summary>
        /// Registers the resource with machine statistics, then logs a download event containing
        /// the resolved URL of the game's resource file.
        /// </summary>
        private void OnGameDownloaded(int resourceId)
        {
            _machineStatistics.Register(resourceId);

            GameModel game = _gameSession.Games.GetByResourceId(resourceId);
            string gameUrl = _uriResolver.ResolveResource(game.ResourceFile);
            RenvatraAnalytics.LogEvent(RenvatraAnalytics
                .CreateEventBuilder(ES.MachineDownloadedEvent(resourceId.ToString(), gameUrl))
                .ApplyFunnel("loading")
                .ApplyTimer("loading")
                .Build()
            );
        }

        /// <summary>
        /// Logs the failure analytics event for every failed resource first, then runs the popup
        /// path.
        /// </summary>
        private async void OnRemoteResourceDownloadQueueDownloadFailed(int resourceId,
            RemoteResourceException ex)
        {
            SendEventOnRemoteResourceDownloadFail(resourceId.ToString());
            await OnGameDownloadFailed(resourceId, ex);
        }

        /// <summary>
        /// The failure event is logged with the package id even when the package maps to no
        /// resource. The popup path runs only for a positive resource id.
        /// </summary>
        private async void OnRemoteAssetsDownloadQueueDownloadFailed(string id,
            RemoteResourceException ex)
        {
            SendEventOnRemoteResourceDownloadFail(id);

            int resourceId = _remoteGameAssetsManager.GetResourceIdByPackage(id);

            if (resourceId > 0)
            {
                await OnGameDownloadFailed(resourceId, ex);
            }
        }

        /// <summary>
        /// The analytics event also carries the last connected network type from the app settings.
        /// </summary>
        private void SendEventOnRemoteResourceDownloadFail(string resourceId)
        {
            RenvatraAnalytics.LogEvent(
                RenvatraAnalytics
                    .CreateEventBuilder(RemoteResourcesEvents.RemoteResourceDownloadEvent(
                        _settings.LastConnectedNetworkStatus.Type, resourceId))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build()
            );
        }

        /// <summary>
        /// Reacts only for a known game the user has unlocked at their current level. Other
        /// failures stay silent apart from the analytics event already sent.
        /// </summary>
        private async Task OnGameDownloadFailed(int resourceId, RemoteResourceException ex)
        {
            var game = _gameSession.Games.GetByResourceId(resourceId);
            if (game != null && game.IsUnlocked(_userInfoProvider.UserLevel))
            {
                var url = _uriResolver.ResolveResource(game.ResourceFile);
                RenvatraAnalytics.LogEvent(
                    RenvatraAnalytics
                        .CreateEventBuilder(MachineDownloadsEvents.MachineDownloadFailedEvent(resourceId, url, ex))
                        .ApplyFunnel("loading")
                        .ApplyTimer("loading")
                        .Build()
                );

                // Moves execution to the game thread environment before building UI, because
                // failure callbacks may arrive from the download queue's context.
                await SwitchContext.To(_game.GameThreadEnvironment, false);

                // Shows a one-button download error popup whose text inserts the game name,
                // followed by a line asking the user to try again.
                await this.CreateAndShowPopup(() =>
                    UIFactory
                        .CreateAndInitialize<GenericPopup>()
                        .WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_DownloadError)
                        .WithText(string.Format(AppResources.Popups_line_FailedToDownloadGame, game.Name) + "\r\n" +
                                  AppResources.Popups_line_PleaseTryAgainEMark));
            }
        }

        #endregion

        /// <summary>
        /// Subscribed in OnStart and removed in OnStop and OnDispose. It refreshes promo badges
        /// whenever the promotions service reports an update.
        /// </summary>
        private void OnPromotionsUpdated()
        {
            ShowPromoTooltips();
        }

        /// <summary>
        /// Stores the default room in the games repository storage first, then completes with an
        /// OpenRoomResult, so the room is saved before any owner reacts to the result.
        /// </summary>
        private void NavigateToDefaultRoom()
        {
            _gamesRepositoryStorage.Room = ArenaRoom.DefaultArena;
            Complete(new ArenaControllerResults.OpenRoomResult(this, (BRITEVEX.Arena.Arena.Arena.ArenaRoom)ArenaRoom.DefaultArena));
        }

        /// <summary>
        /// Same pattern for the classic slot room: store the room, then complete.
        /// </summary>
        private void NavigateToClassicRoom()
        {
            _gamesRepositoryStorage.Room = ArenaRoom.ClassicSlotRoom;
            Complete(new ArenaControllerResults.OpenRoomResult(this, (BRITEVEX.Arena.Arena.Arena.ArenaRoom)ArenaRoom.ClassicSlotRoom));
        }

        /// <summary>
        /// Same pattern for the favorites room.
        /// </summary>
        private void NavigateToFavoritesRoom()
        {
            _gamesRepositoryStorage.Room = ArenaRoom.FavoritesRoom;
            Complete(new ArenaControllerResults.OpenRoomResult(this, (BRITEVEX.Arena.Arena.Arena.ArenaRoom)ArenaRoom.FavoritesRoom));
        }

        #region Tournamania

        /// <summary>
        /// Requests that arrive while a Tournamania controller exists are ignored instead of
        /// queued.
        /// </summary>
        private async void OnTournamaniaOpenRequested()
        {
            if (_tournamaniaController == null)
            {
                await ShowTournamania();
            }
        }

        /// <summary>
        /// Hands ShowTournamaniaPanel to the single-slot semaphore together with StopToken.
        /// Event-bus requests and subclass flows both enter through here.
        /// </summary>
        protected Task ShowTournamania()
        {
            return _semaphore.ExecuteConcurrently(ShowTournamaniaPanel, StopToken);
        }

        /// <summary>
        /// Decides among three outcomes: the Tournamania popup, a level-too-low info popup, or a
        /// social login prompt. When the popup is shown, the arena and bottom canvases are detached
        /// until it closes, and follow-up email reminder and gift steps run afterwards.
        /// </summary>
        private async Task ShowTournamaniaPanel()
        {
            // Allowed when the login mode supports Tournamania or the
            // "tournamania:available_in_sa" config flag is on; otherwise the social login prompt
            // is shown.
            if (_gameSession.LoginMode.SupportsTournamania || _dynamicConfig.Get<bool>("tournamania:available_in_sa"))
            {
                Log.Info(LogCategory.Feature, "Show tournaments for Facebook user");

                // With min_level 10, a level-10 user gets the popup while a level-9 user gets the
                // level-info popup showing 10.
                int minLevel = _dynamicConfig.Get<int>("tournamania:min_level");
                if (_userInfoProvider.UserLevel >= minLevel)
                {
                    if (_tournamaniaController == null)
                    {
                        // The view context stays locked while the popup controller is created.
                        // Pending bonus collection is finished immediately before that.
                        using (IViewContext lockedContext = await ViewContext.Lock())
                        {
                            _bonusController.CompleteBonusCollectingImmediately();
                            var popupResult = await ShowTournamaniaPopup(lockedContext);

                            // If the arena died meanwhile, or creation returned null or did not
                            // complete, the method leaves without touching canvases or
                            // controllers.
                            if (IsControllerAlive && popupResult != null && popupResult.IsCompleted)
                            {
                                _tournamaniaController = popupResult.Result;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                    #region Tournamania made as popup

                    // Hooks the top panel's back action for Tournamania and shows a back button
                    // bound to the popup's CloseTokenSource.
                    ModifyTopPanelForTournamania(_tournamaniaController.CloseTokenSource);
                    // Game progress is ignored while Tournamania is open and turned back on after
                    // it closes.
                    _arenaGamesController.SetIgnoreProgressForGames(true);
                    AddController(_tournamaniaController);

                    _eventBusService.PublishSimple("SM.Jackpots", "ShowJackpotAnnouncement");

                    _arenaSideMenuController.SetActiveFeature(FeatureIcon.Tournaments);

                    // Detaches the arena and bottom canvases so that only the top panel and the
                    // Tournamania canvas stay on screen. This also makes ShowLottoReady's parent
                    // check fail until they return.
                    _rootArenaView.RemoveChild(_arenaCanvas);
                    _rootArenaView.RemoveChild(_bottomPanelCanvas);

                    try
                    {
                        // The finally block puts the canvases back and restores the room's
                        // side-menu feature even if awaiting the result throws, but only while the
                        // controller is still alive.
                        await _tournamaniaController.Result;
                    }
                    finally
                    {
                        if (IsControllerAlive)
                        {
                            _arenaSideMenuController.SetActiveFeature(GetRoomsFeature(Room));
                            _rootArenaView.AddChild(_arenaCanvas);
                            _rootArenaView.AddChild(_bottomPanelCanvas);
                        }
                    }

                    #endregion

                    // Runs after the finally block, so the controller is removed and the field
                    // cleared only when the result did not throw.
                    _arenaGamesController.SetIgnoreProgressForGames(false);
                    RemoveController(_tournamaniaController);
                    _tournamaniaController = null;

                    #region Email reminder

                    // The email reminder after Tournamania is considered only in the default arena
                    // room and only while the controller is alive.
                    if (IsControllerAlive && Room == ArenaRoom.DefaultArena)
                    {
                        bool shouldShow = await _emailReminderService.ShouldInArena();
                        if (IsControllerAlive && shouldShow)
                        {
                            await
                                this.CreateAndAddController<EmailReminderPopupController, Unit>(_controllerContext,
                                    OverlayFactory);
                        }
                    }

                    #endregion

                    #region Send Gifts

                    if (IsControllerAlive)
                    {
                        await _commandFactory.Get<ISendGiftsTriggerCommand>()
                            .Execute(this, SendGiftsTrigger.ExitToLobby);
                    }

                    #endregion

                }
                else
                {
                    // Too-low level: the popup is shown only after the "tournamania" assets are
                    // downloaded and the controller is still alive.
                    bool isAssetDownloaded = await _assetsHandler.RequestAndWait("tournamania", StopToken);

                    if (IsControllerAlive && isAssetDownloaded)
                    {

                        await this.ShowPopup(
                            UIFactory.CreateAndInitialize<TournamaniaGenericPopup>().AsLevelInfo(minLevel));
                    }
                }
            }
            else
            {
                await ShowConnectToFbInfoPopup();
            }
        }

        /// <summary>
        /// Shown when Tournamania is not allowed for the login mode. It waits for the "tournamania"
        /// assets, then offers a popup whose connect button starts social login.
        /// </summary>
        private async Task ShowConnectToFbInfoPopup()
        {
            Log.Info(LogCategory.Feature, "Tournamania is not available for standalone user");

            var isAssetDownloaded = await _assetsHandler.RequestAndWait("tournamania", StopToken, ViewContext, OverlayFactory);

            if (IsControllerAlive && isAssetDownloaded)
            {
                await this.CreateAndShowPopup(() =>
                {
                    var target = UIFactory.CreateAndInitialize<TournamaniaGenericPopup>()
                        .AsConnectToFbInfo();
                    target.ConnectToFacebook += OnConnectToFacebook;
                    return target;
                });
            }
        }

        /// <summary>
        /// Returns a task with a null result when the controller is no longer alive;
        /// ShowTournamaniaPanel treats null as "do not show".
        /// </summary>
        private Task<OperationResult<TournamaniaPopupController>> ShowTournamaniaPopup(IViewContext lockedContext)
        {
            if (IsControllerAlive)
            {
                // The popup gets a child of the arena's view context and is drawn on the canvas
                // behind the top panel.
                return this.Create(() =>
                        _controllerContext.CreateEx<TournamaniaPopupController>()
                            .WithContext(ViewContext.CreateChild())
                            .WithCanvas(_behindTopPanelCanvas)
                            .Build(), lockedContext);
            }

            return Task.FromResult<OperationResult<TournamaniaPopupController>>(null);
        }

        /// <summary>
        /// The flag blocks overlapping logins and is cleared after ConnectToFacebook finishes.
        /// </summary>
        private async void OnConnectToFacebook()
        {
            if (_isFacebookLoginProcess)
            {
                return;
            }

            _isFacebookLoginProcess = true;
            await ConnectToFacebook();
            _isFacebookLoginProcess = false;
        }

        /// <summary>
        /// The back action handler unsubscribes itself in FromTournamaniaToLobby, and the back
        /// button itself comes from CloseForPanel.
        /// </summary>
        private void ModifyTopPanelForTournamania(CancellationTokenSource cancellationToken)
        {
            _faceliftTopPanelController.BackAction += FromTournamaniaToLobby;
            CloseForPanel(cancellationToken);
        }
        #endregion

        #region Collectibles album

        private void OnCollectiblesOpenRequested()
        {
            OpenCollectiblesAlbum();
        }

        /// <summary>
        /// Opens the collectibles album as if the arena button had been pressed.
        /// </summary>
        private Task OpenCollectiblesAlbum()
        {
            var openAlbumSetting = CollectiblesOpenAlbumSetting.ToAlbum(CollectiblesOpenAlbumSource.ArenaButton);
            return _commandFactory.Get<OpenSlotoCardsRootCommand>().Execute(this, openAlbumSetting);
        }

        #endregion

        /// <summary>
        /// Runs the social login command with ParentName as the parent and "tournamania" as the
        /// source.
        /// </summary>
        private Task ConnectToFacebook()
        {
            return _commandFactory.Get<SocialLogin.API.Command.ISocialLoginCommand>().Execute(
                new SocialLogin.API.Command.SocialLoginParams(ParentName, "tournamania"));
        }

        #region Fake from game to Lotto

        /// <summary>
        /// Dims the top 70% of the current projection: one fade node is placed on the top panel and
        /// a matching fade is applied in the games controller. The returned disposable removes
        /// both.
        /// </summary>
        private IDisposable ShowFadeForLotto()
        {
            var projection = _game.GetCurrentProjection();
            // The int cast truncates. A projection 1000 high gives a fade 700 high, and 1081 gives
            // 756.
            int fadeHeight = (int) (projection.Height * 0.7f);
            var fadeForTopPanel = new FadeNode(_topPanelCanvas.Game, 0.8f);
            fadeForTopPanel.FadeRectangle = new RectangleF(projection.X, projection.Y, projection.Width,
                fadeHeight);
            _topPanelCanvas.AddChild(fadeForTopPanel);
            _arenaGamesController.ShowArenaFade(projection, fadeHeight, 0.8f);
            // Disposing this removes the top-panel fade node with its children and hides the arena
            // fade. The bonus controller and the lotto-ready command receive ShowFadeForLotto and
            // own that disposal.
            var res = new DisposableSource(() =>
            {
                _topPanelCanvas.RemoveChild(fadeForTopPanel, ComponentRemoveMode.KillChildren);
                _arenaGamesController.HideArenaFade();
            });
            return res;
        }

        #endregion

        /// <summary>
        /// Returning true marks an event as handled here. Anything not matched falls through to the
        /// base handler.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is OpenDefaultRoomEvent)
            {
                var openDefaultRoomEvent = (OpenDefaultRoomEvent) e;

                // IsForcibly completes the controller even when already in the default room.
                // Otherwise a request for the current room only scrolls the games back to the
                // start.
                if (openDefaultRoomEvent.IsForcibly || Room != ArenaRoom.DefaultArena)
                {
                    NavigateToDefaultRoom();
                }
                else
                {
                    _arenaGamesController.ScrollToStart();
                }

                return true;
            }

            if (e is OpenClassicRoomEvent)
            {
                if (Room != ArenaRoom.ClassicSlotRoom)
                {
                    NavigateToClassicRoom();
                }
                else
                {
                    _arenaGamesController.ScrollToStart();
                }

                return true;
            }

            if (e is OpenFavoritesRoomEvent)
            {
                if (Room != ArenaRoom.FavoritesRoom)
                {
                    NavigateToFavoritesRoom();
                }
                else
                {
                    _arenaGamesController.ScrollToStart();
                }
            }

            if (e is LaunchGameEvent)
            {
                LaunchGameEvent launchGameEvent = (LaunchGameEvent) e;
                _arenaGamesController.CreateAndAddLunchController(launchGameEvent.Game,
                    launchGameEvent.GameLaunchSource);
                return true;
            }

            // Machines in the current room are scrolled to and launched. Other machines cause
            // navigation to their room, and the event is completed right away.
            if (e is ScrollAndLaunchGameEvent)
            {
                ScrollAndLaunchGameEvent scrollLaunchEvent = (ScrollAndLaunchGameEvent) e;
                if (_arenaGamesController.HasMachine(scrollLaunchEvent.GameId))
                {
                    _arenaGamesController.ScrollAndLaunchGame(scrollLaunchEvent);
                }
                else
                {
                    OpenMachineInOtherRoom(scrollLaunchEvent.GameId);
                    scrollLaunchEvent.Complete();
                }

                return true;
            }

            // Cancelling the popup's close token source ends the awaited Tournamania result in
            // ShowTournamaniaPanel.
            if (e is CloseTournamaniaEvent)
            {
                _tournamaniaController?.CloseTokenSource.Cancel();
            }

            if (e is GetAdventuresBoostersRewardsEvent)
            {
                GetActiveBoosters();
                return true;
            }

            if (e is ShowSlotoCardsEvent)
            {
                OnCollectiblesOpenRequested();
                return true;
            }

            // Forwards a fresh closed-album event down the bottom panel, then pulls in-app
            // messages for the gallery-exit trigger.
            if (e is CollectiblesAlbumClosedEvent)
            {
                _bottomPanelController.DispatchDivingEvent(new CollectiblesAlbumClosedEvent());
                RequestInAppsForTriggerSlotoCardsExitGallery();
                return true;
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Stores the machine id in the gamer settings for the room it belongs to, then navigates
        /// there. The next arena's ArenaRoomOpen or ClassicRoomOpen scrolls to it and resets the
        /// value to -1. An unknown id does nothing.
        /// </summary>
        private void OpenMachineInOtherRoom(int machineId)
        {
            GameModel gameModel = _gameSession.Games.GetById(machineId);

            if (gameModel != null)
            {
                if (gameModel.IsClassicRoom)
                {
                    _gamerSettings.GameNumberToOpenInClassicRoom = machineId;
                    NavigateToClassicRoom();
                }
                else
                {
                    _gamerSettings.GameNumberToOpenInDefaultRoom = machineId;
                    NavigateToDefaultRoom();
                }
            }
        }

        /// <summary>
        /// Starts fetching active boosters with the arena's StopToken; the result is not used here.
        /// </summary>
        private async void GetActiveBoosters()
        {
            await _boostersService.GetActiveBoosters(StopToken);
        }

        #region Complete, user navigation

        /// <summary>
        /// Publishes "ArenaComplete", stops the coins animation and resets the balance delta on
        /// every call. Because TrySetResult only accepts the first value, a later call only logs an
        /// error and cannot change the result.
        /// </summary>
        private void Complete(ArenaControllerResults.ResultBase result)
        {
            _eventBusService.PublishSimple("SM.Arena", "ArenaComplete");

            _bonusController.StopCoinsAnimation();

            if (_completeResultType != null)
            {
                Log.Error(LogCategory.Application | LogCategory.Core,
                    $"Trying to set result {result.GetType().FullName} when it is already set to {_completeResultType.FullName}");
            }
            else
            {
                _completeResultType = result.GetType();
                Log.Info(LogCategory.Application | LogCategory.Core,
                    $"Completing controller with result {_completeResultType.FullName}");
            }

            // Resets the balance delta silently before the owner sees the result.
            _balanceProvider.Balance.ResetDeltaSilent();

            _completeSource.TrySetResult(result);
        }
        /// <summary>
        /// Cancels the arena touch hook as soon as the bonus controller reports its lotto-soon
        /// popup.
        /// </summary>
        private void OnLottoSoonPopupShowed()
        {
            _arenaTouchHook.Cancel();
        }

        /// <summary>
        /// Removes the default-room back handler before waiting on the panel's back button, then
        /// runs SetupBackToDefaultRoomButton again. This keeps NavigateToDefaultRoom subscribed at
        /// most once when outside the default room.
        /// </summary>
        private async void CloseForPanel(CancellationTokenSource tokenSource)
        {
            _faceliftTopPanelController.BackAction -= NavigateToDefaultRoom;
            await _faceliftTopPanelController.ShowBackButton(tokenSource);
            SetupBackToDefaultRoomButton();
        }

        /// <summary>
        /// One-shot handler: its only effect is to remove itself from the back action.
        /// </summary>
        private void FromTournamaniaToLobby()
        {
            _faceliftTopPanelController.BackAction -= FromTournamaniaToLobby;
        }
        #endregion

        #region Inner initializers and handlers

        /// <summary>
        /// Asks the in-game notifications module over the generic proxy to add notifications to
        /// this arena's Canvas under ParentName.
        /// </summary>
        private async void InitInGameNotifications()
        {
            await _genericProxy.Execute("SM.InGameNotifications", "AddInGameNotifications",
                new InGameNotifications.API.EventBus.Params.CreateInGameNotificationsCommandParams(ViewContext, Canvas, true, ParentName));
        }

        private void InitRestoreYourBalance()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init Restore Your Balance lobby controller");
            var controller = _controllerContext.CreateEx<RestoreYourBalanceLobbyTriggerController>().WithContext(ViewContext).Build();
            AddController(controller);
        }

        /// <summary>
        /// Called from OnStart rather than OnInitialize; it adds the Tournamania win monitor as a
        /// child.
        /// </summary>
        private void InitTournamaniaWinNotification()
        {
            var controller = _controllerContext.CreateEx<TournamaniaWinMonitorController>().WithContext(ViewContext).Build();
            AddController(controller);
        }

        private void InitInAppsController()
        {
            _inAppMessageController = _controllerContext.CreateEx<InAppMessageController>().WithContext(ViewContext)
                .Build();
            AddController(_inAppMessageController);
        }

        /// <summary>
        /// This controller receives its view context through SetViewContext after Build instead of
        /// through WithContext.
        /// </summary>
        private void InitFeatureClickHandling()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init FeatureIconEventHandlerController");
            _featureEventHandlerController = _controllerContext
                .CreateEx<FeatureIconEventHandlerController>()
                .Build();
            _featureEventHandlerController.SetViewContext(ViewContext);
            AddController(_featureEventHandlerController);
        }

        /// <summary>
        /// Sets the side-menu canvas and touch hook, and marks the feature icon for the current
        /// Room via GetRoomsFeature.
        /// </summary>
        private void InitSideMenu()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init arena side menu");
            _arenaSideMenuCanvas = _arenaCanvasProvider.GetCanvas(CanvasType.ArenaSideMenu);
            _arenaSideMenuController = _controllerContext.CreateEx<ArenaSideMenuController>().WithContext(ViewContext)
                .Build();
            _arenaSideMenuController.SetCanvas(_arenaSideMenuCanvas);
            _arenaSideMenuController.SetTouchHook(_arenaTouchHook);
            _arenaSideMenuController.SetActiveFeature(GetRoomsFeature(Room));
            AddController(_arenaSideMenuController);
        }

        /// <summary>
        /// The scoreboard is placed in the bottom panel's FriendScoreboardView and added to the
        /// bottom panel controller, so InitBottom must have run first.
        /// </summary>
        private void InitScoreboard()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init scoreboard panel");

            _friendScoreboardController = _controllerContext.CreateEx<FriendScoreboardController>().WithContext(ViewContext)
                .Set(c => c.ScoreboardPlaceholder = _bottomPanelController.FriendScoreboardView)
                .Build();
            _bottomPanelController.AddController(_friendScoreboardController);
        }

        /// <summary>
        /// Collectibles notifications are configured to appear as popups.
        /// </summary>
        private void InitCollectibles()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init collectibles");

            var controller = _controllerContext.CreateEx<CollectiblesNotifyController>(
                    new CollectiblesNotifyController.Parameters {ViewType = ViewTypeToShow.Popup})
                .WithContext(ViewContext)
                .Build();
            AddController(controller);
        }

        private void InitJourneyPopupController()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init JourneyPopupController");

            _journeyMonitorController = _controllerContext
                .CreateEx<JourneyMonitorController>()
                .WithContext(ViewContext)
                .Build();
            AddController(_journeyMonitorController);
        }
        
        private void InitChooseYourPromoAfterPurchaseController()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init Choose You promo after purchase");

            _choosePromoAfterPurchaseController = _controllerContext
                .CreateEx<ChoosePromoAfterPurchaseController>()
                .WithContext(ViewContext)
                .Build();
            AddController(_choosePromoAfterPurchaseController);
        }

        /// <summary>
        /// Only rooms other than the default arena get the back button, with NavigateToDefaultRoom
        /// attached to its action.
        /// </summary>
        private void SetupBackToDefaultRoomButton()
        {
            if (Room != ArenaRoom.DefaultArena)
            {
                _faceliftTopPanelController.ShowBackButton();
                _faceliftTopPanelController.BackAction += NavigateToDefaultRoom;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Runs after OnInitialize. If the controller dies while ace machine data is loading, the
        /// method returns early, skipping component setup, the "ArenaReady" event and the
        /// loading-time hook.
        /// </summary>
        protected override async void OnStart()
        {
            using (LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.FaceliftArenaControllerOnStart))
            {
                InitTournamaniaWinNotification();

                // Download handlers are attached before the flow starts, so download results that
                // arrive during the flow are handled.
                _remoteResourceDownloadQueue.Downloaded += OnRemoteResourceDownloaded;
                _remoteResourceDownloadQueue.DownloadFailed += OnRemoteResourceDownloadQueueDownloadFailed;
                _remoteAssetsDownloadQueue.Downloaded += OnRemoteAssetsDownloaded;
                _remoteAssetsDownloadQueue.DownloadFailed += OnRemoteAssetsDownloadQueueDownloadFailed;

                Canvas.AddChild(_snapshotBack);

                _eventBusService.PublishSimple("SM.Arena", "FaceliftArenaCanvasAdded");

                // RunFlow is queued through the game's MarshalAsync and not awaited here, so it
                // proceeds alongside the ace machine request below. It is skipped if the
                // controller has already stopped.
                _game.MarshalAsync(async () =>
                {
                    if (IsControllerAlive)
                    {
                        await RunFlow();
                    }
                });

                // Ace card machine info must arrive before the game list is updated and before
                // components are wired.
                var aceMachines = await _collectiblesService.GetAceCardMachinesInfo();
                if (!IsControllerAlive)
                {
                    return;
                }

                _gameSession.Games.UpdateAceMachineGames(aceMachines);

                _promotionsUpdateService.PromotionsUpdated += OnPromotionsUpdated;

                InitComponents();

                if (IsControllerAlive)
                {
                    _eventBusService.PublishSimple("SM.Arena", "ArenaReady");
                }
            }

            // Runs after the timing block has closed.
            LogLoadingTimeTrackingEvent();
        }

        /// <summary>
        /// Subclasses may override this to log their own loading-time event; the base version does
        /// nothing.
        /// </summary>
        protected virtual void LogLoadingTimeTrackingEvent() { }

        /// <summary>
        /// Detaches handlers in roughly the reverse order of OnStart and removes the snapshot node
        /// from the canvas. The event subscriptions and the top panel back action are released
        /// later, in OnDispose.
        /// </summary>
        protected override void OnStop()
        {
            foreach (IArenaComponent extender in _arenaExtenders)
            {
                extender.OnClose -= CloseForPanel;
                extender.OnHideUi -= OnHideUi;
                extender.OnShowUi -= OnShowUi;
            }

            _promotionsUpdateService.PromotionsUpdated -= OnPromotionsUpdated;

            _remoteResourceDownloadQueue.Downloaded -= OnRemoteResourceDownloaded;
            _remoteResourceDownloadQueue.DownloadFailed -= OnRemoteResourceDownloadQueueDownloadFailed;

            _remoteAssetsDownloadQueue.Downloaded -= OnRemoteAssetsDownloaded;
            _remoteAssetsDownloadQueue.DownloadFailed -= OnRemoteAssetsDownloadQueueDownloadFailed;

            // InitBottom is virtual, so _bonusController exists only if the override still reaches
            // InitBonus.
            if (_bonusController != null)
            {
                _bonusController.LottoSoonPopupShowed -= OnLottoSoonPopupShowed;
                _bonusController.FullScreenBonusVisibilityChanged -= OnFullScreenBonusVisibilityChanged;
            }
            Canvas.RemoveChild(_snapshotBack);

            _eventBusService.PublishSimple("SM.Arena", "FaceliftArenaStopped");

            _eventBusService.PublishSimple("SM.Arena", "ArenaClosed");
        }
        /// <summary>
        /// Final teardown: unbinds the orchestrator tag, disposes the event subscriptions and touch
        /// hook, ends an active scoreboard fade, clears the seen banner list, then disposes the
        /// view context and canvas provider.
        /// </summary>
        protected override void OnDispose()
        {
            _orchestrator.UnbindFromTag(ParentName);

            Log.Debug(LogCategory.Application | LogCategory.Dispose, "Disposing Arena...");
            _eventSubscriptions.DisposeAll();
            _promotionsUpdateService.PromotionsUpdated -= OnPromotionsUpdated;
            _faceliftTopPanelController.BackAction -= NavigateToDefaultRoom;
            _faceliftTopPanelController.BackAction -= FromTournamaniaToLobby;
            _arenaTouchHook.Dispose();

            // The showing behaviour is disposed only if a fade is still active; otherwise
            // ScoreboardFadeOutOnce has already disposed it and cleared the field.
            if (_fadedForScoreboard)
            {
                _scoreboardShowingDisposable.Dispose();
            }

            ClearSeenBannersList();

            _eventBusService.PublishSimple("SM.Arena", "SceneDeinitialized");

            ViewContext.Dispose();
            _arenaCanvasProvider.Dispose();
        }

        #region Copypasted from previous controller

        /// <summary>
        /// Creates the games controller on the arena canvas through the arena controller factory,
        /// then reports the games-initialized loading step.
        /// </summary>
        private void InitArena()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init ArenaGamesController");

            // OneRoomArenaScrolling selects smooth scrolling; otherwise scrolling snaps to
            // machines.
            ArenaNavigationType navigationType = _featureProvider.IsFeatureIdEnabled(GameFeatureString.OneRoomArenaScrolling)
                ? ArenaNavigationType.Smooth
                : ArenaNavigationType.SnapToMachines;

            ArenaGamesController.Parameters parameters =
                new ArenaGamesController.Parameters(_arenaCanvas, _isVipLobby, Room, UserCameFromSource,
                    navigationType);

            _arenaGamesController = _arenaControllerFactory.CreateController(parameters, ViewContext);
            _appLoadingEventAggregator.UpdateLoadingProgress.Raise(ApplicationLoadingStep.GamesInitialized);
            _arenaGamesController.SetTouchHook(_arenaTouchHook);
            AddController(_arenaGamesController);
        }

        /// <summary>
        /// The top panel controller comes from LoadJob, not from the controller factory. The
        /// promotions panel is its child and is marked as being in the lobby state.
        /// </summary>
        private void InitTopPanel()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init facelift top panel");

            _faceliftTopPanelController = LoadJob.TopFacelift;
            _faceliftTopPanelController.SetTouchHook(_arenaTouchHook);
            _faceliftTopPanelController.SetViewContext(ViewContext);
            _topPanelCanvas = _arenaCanvasProvider.GetCanvas(CanvasType.TopPanel);
            _faceliftTopPanelController.SetCanvas(_topPanelCanvas);
            _faceliftTopPanelController.NavigatedFrom = UserCameFromSource;
            AddController(_faceliftTopPanelController);

            _topPanelPromotionController = _controllerContext.CreateEx<TopPanelAllPromotionsController>()
                .WithContext(ViewContext)
                .Set(c => c.PanelApplicationState = ApplicationState.Lobby)
                .Set(c => c.NavigatedFrom = UserCameFromSource)
                .Build();
            _faceliftTopPanelController.AddController(_topPanelPromotionController);
        }

        /// <summary>
        /// Virtual so subclasses can change the bottom panel setup. The base version takes the
        /// panel from LoadJob and then creates the bonus and special-bonus tooltip controllers
        /// under it.
        /// </summary>
        protected virtual void InitBottom()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init bottom panel");

            _bottomPanelController = LoadJob.Bottom;
            _bottomPanelController.SetTouchHook(_arenaTouchHook);
            _bottomPanelController.SetViewContext(ViewContext);
            _bottomPanelCanvas = _arenaCanvasProvider.GetCanvas(CanvasType.BottomPanel);
            _bottomPanelController.SetCanvas(_bottomPanelCanvas);
            // The bottom panel decides when the scoreboard fade starts and ends; the once-only
            // guards are in the two handlers.
            _bottomPanelController.BottomFadeNeeded += ScoreboardFadeInOnce;
            _bottomPanelController.BottomFadeNoLongerNeeded += ScoreboardFadeOutOnce;
            AddController(_bottomPanelController);

            InitBonus();
            InitSpecilaBonusTooltips();

        }

        /// <summary>
        /// Both the bonus controller and the gift-coins controller are children of the bottom
        /// panel, but they draw on the view-context canvas. Each gets its own coins animation
        /// provider of the same type.
        /// </summary>
        private void InitBonus()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init Bottom Panel Bonuses");

            _bonusController = _controllerContext.CreateEx<BonusController>().Build();
            _bonusController.SetViewContext(ViewContext);
            _bonusController.FullScreenBonusVisibilityChanged += OnFullScreenBonusVisibilityChanged;
            // Gives the bonus controller the lotto fade factory; it returns a disposable that
            // undoes the fade.
            _bonusController.ShowFadeForLotto = ShowFadeForLotto;

            _bonusController.SetCanvas(_viewContextCanvas);

            // Tumbling is chosen only when the club repository is not empty and its special bonus
            // boost is active. An empty repository, or an inactive boost, gives Standard.
            var bonusCoinAnimationTutype = !_gameSession.SlotoClubModelRepository.IsEmpty && 
                                           ((ISlotoClubDataModel)_gameSession.SlotoClubModelRepository).IsSpecialBonusBoostActive ? BonusCoinsAnimationType.Tumbling : BonusCoinsAnimationType.Standard;

            _bonusController.BonusCoinsAnimationProvider =
                new FaceliftCoinsAnimationProvider(UIFactory, bonusCoinAnimationTutype);

            _bottomPanelController.AddController(_bonusController);

            _giftCoinsBonusController = _controllerContext.CreateEx<CollectGiftCoinsBonusController>().Build();
            _giftCoinsBonusController.SetViewContext(ViewContext);

            _giftCoinsBonusController.SetAnimationProvider(new FaceliftCoinsAnimationProvider(UIFactory, bonusCoinAnimationTutype));
            _giftCoinsBonusController.SetCanvas(_viewContextCanvas);
            _bottomPanelController.AddController(_giftCoinsBonusController);
            
        }

        /// <summary>
        /// The tooltip controller learns where the user came from and is added under the bottom
        /// panel.
        /// </summary>
        private void InitSpecilaBonusTooltips()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init Special Bonus Tooltips");

            _bottomPanelSpecialBonusTooltipController = _controllerContext
                .CreateEx<FaceliftSpecialBonusTooltipsController>()
                .Set(c => c.NavigatedFrom = UserCameFromSource)
                .Build();
            _bottomPanelSpecialBonusTooltipController.SetViewContext(ViewContext);
            _bottomPanelController.AddController(_bottomPanelSpecialBonusTooltipController);
        }

        /// <summary>
        /// Stamp cards get a reward controller only when the INT_STAMPCARDS segment feature is
        /// enabled.
        /// </summary>
        private void InitStampCards()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init StampCards");
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.INT_STAMPCARDS))
            {
                var stampCardsController = _stampCardsStarter.GetStampCardsRewardController(ViewContext);
                AddController(stampCardsController);
            }
        }

        /// <summary>
        /// Detaches the bottom panel canvas from the arena root and shows it through a snapshot
        /// behaviour built on the snapshot back node.
        /// </summary>
        private void ScoreboardFadeInOnce()
        {
            if (_fadedForScoreboard)
            {
                return;
            }

            _rootArenaView.RemoveChild(_bottomPanelCanvas);
            var behavior = new ShowingBehaviorBuilder<AbstractNode>(_snapshotBack, _bottomPanelCanvas,
                new ShowingBehaviorPartsFactory()).Snapshot().Build();
            behavior.Show();
            _scoreboardShowingDisposable = behavior;
            _fadedForScoreboard = true;
        }

        /// <summary>
        /// Disposes the snapshot behaviour before attaching the bottom canvas back to the arena
        /// root, then clears the stored behaviour and flag.
        /// </summary>
        private void ScoreboardFadeOutOnce()
        {
            if (!_fadedForScoreboard)
            {
                return;
            }

            _scoreboardShowingDisposable.DisposeIfNotNull();
            _rootArenaView.AddChild(_bottomPanelCanvas);
            _scoreboardShowingDisposable = null;
            _fadedForScoreboard = false;
        }

        /// <summary>
        /// While a full-screen bonus is visible, every root child with a draw order below 7 is
        /// hidden; when it closes they are shown again.
        /// </summary>
        private void OnFullScreenBonusVisibilityChanged(bool isVisible)
        {
            foreach (var child in _rootArenaView.Children.Where(c => c.DrawOrder < 7))
            {
                child.Hidden = isVisible;
            }
        }

        #endregion

        #region View context commands

        protected Task AllowNotifications()
        {
            return _allowNotificationsTrigger.CheckTrigger(this, AllowNotificationsSource.ToArena);
        }

        protected Task FromGameToArena()
        {
            return FromGameToArenaFlow().Run();
        }

        protected Task FromGameToCollectFreeSpinsInArena()
        {
            return FromGameToCollectFreeSpinsFlow().Run();
        }

        /// <summary>
        /// Shows Tournamania first, then runs the normal game-to-arena return flow.
        /// </summary>
        protected Task FromGameToTournamaniaInArena()
        {
            return new Flow(StopToken, nameof(FromGameToTournamaniaInArena))
                .WithTask(ShowTournamania, nameof(ShowTournamania))
                .WithFlow(FromGameToArenaFlow(), nameof(FromGameToArena))
                .Run();
        }

        protected Task FromGameToAdventuresMap()
        {
            return new Flow(StopToken, nameof(FromGameToAdventuresMap))
                .WithFlow(FromGameToArenaFlow(), nameof(FromGameToArena))
                .Run();
        }

        protected Task FromGameToSocialLift()
        {
            return new Flow(StopToken, nameof(FromGameToSocialLift))
                .WithFlow(FromGameToArenaFlow(), nameof(FromGameToArena))
                .Run();
        }

        /// <summary>
        /// Returns an unrun flow whose steps are added in this order: registration reminder, first
        /// coupon, then the return-to-lobby personal offer. Callers run it alone or nest it in
        /// another flow.
        /// </summary>
        protected Flow FromGameToCollectFreeSpinsFlow()
        {
            return new Flow(StopToken, "FromGameToCollectFreeSpins")
                .WithTask(ShowRegistrationReminderForBackToLobby, nameof(ShowRegistrationReminderForBackToLobby))
                .WithTask(ProcessFirstCoupon, nameof(ProcessFirstCoupon))
                .WithTask(TriggerReturnToLobbyOffer, "Trigger ReturnToLobby Offer");
        }

        protected Task FromGameToCollectiblesAlbum()
        {
            return new Flow(StopToken, nameof(FromGameToCollectiblesAlbum))
                .WithTask(OpenCollectiblesAlbum, nameof(OpenCollectiblesAlbum))
                .WithFlow(FromGameToArenaFlow(), nameof(FromGameToArena))
                .Run();
        }

        /// <summary>
        /// Sets the "already opened arena" setting the first time and leaves it untouched
        /// afterwards.
        /// </summary>
        protected void ArenaFirstOpen()
        {
            if (!_settings.HasUserAlreadyOpenedArena)
            {
                _settings.HasUserAlreadyOpenedArena = true;
            }
        }

        protected void AutoLoadingFirstGameResources()
        {
            _commandFactory.Get<AutoLoadingFirstGameResourcesCommand>().Execute();
        }

        /// <summary>
        /// A value of -1 means no pending machine. Otherwise the games controller scrolls to the
        /// stored id with the lobby as launch source, and the setting is reset to -1 so it is used
        /// once.
        /// </summary>
        protected void ArenaRoomOpen()
        {
            if (_gamerSettings.GameNumberToOpenInDefaultRoom != -1)
            {
                _arenaGamesController.ScrollToGameOnStart(_gamerSettings.GameNumberToOpenInDefaultRoom, GameLaunchSource.Lobby);
                _gamerSettings.GameNumberToOpenInDefaultRoom = -1;
            }
        }

        protected void TrackBackToLobby()
        {
            _commandFactory.Get<BackToLobbySuccessCommand>().Execute();
        }

        /// <summary>
        /// Runs payment recovery without the caller waiting for it.
        /// </summary>
        protected async void RunPaymentRecovery()
        {
            Log.Info("Run payment recovery after login");

            await _paymentsRecoveryRunService.Run();
        }

        /// <summary>
        /// For example, with FreeSpinsAmount 0 and a deeplink giving 25 spins, the field becomes
        /// 25; when FreeSpinsAmount is already 5, deeplinks are not processed at all.
        /// </summary>
        protected async Task ProcessDeeplinks()
        {
            if (FreeSpinsAmount > 0)
            {
                //in game free spins takes priority over deeplinks
                return;
            }

            DeeplinkResult result = await _commandFactory.Get<ProcessDeeplinksCommand>().Execute(this);
            if (result.Type == DeeplinkResultType.CollectFreeSpins)
            {
                FreeSpinsAmount = result.FreeSpinsAmount;
            }
        }

        protected Task ProcessFirstCoupon()
        {
            return _commandFactory.Get<ProcessFirstCouponCommand>().Execute(this);
        }

        protected Task TriggerUserLoginOffer()
        {
            return TriggerOffer(TriggerType.UserLogin);
        }

        protected Task TriggerReturnToLobbyOffer()
        {
            return TriggerOffer(TriggerType.ReturnToLobby);
        }

        protected async Task TriggerOffer(TriggerType triggerType)
        {
            await _personalOffersService.TriggerOffer(triggerType);
        }

        /// <summary>
        /// The top panel's purchase recovery runs first. The bonus controller's recovery runs only
        /// if StopToken has not been cancelled by then.
        /// </summary>
        protected async Task ShowPaymentRecovery()
        {
            await _faceliftTopPanelController.RunPurchaseRecovery();
            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            await _bonusController.PurchaseRecoveryController.RunPurchaseRecovery();
        }

        protected void CollectCouponFromPush()
        {
            _eventBusService.PublishSimple("PushNotifications", "CollectPushCoupon");
        }

        protected Task ShowBoostersExpired()
        {
            return _boostersService.ShowExpired(this);
        }

        protected void ClearSeenBannersList()
        {
            _gamerSettings.SeenUserPosters.Clear();
        }

        /// <summary>
        /// Initializes the piggy bank service and shows the intro popup only when the feature is
        /// on, the arena is not stopping, the popup was never shown, this is not the first spin,
        /// and data exists. A successful show is recorded so it happens once.
        /// </summary>
        protected async Task ShowPiggyBankIntroPopup()
        {
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.PIGGYBANK))
            {
                return;
            }

            _piggyBankService.Initialize();
            await _piggyBankService.CompleteInitialize();
            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            // A null, empty or "0" experience value counts as the first spin, which skips the
            // popup.
            bool isFirstSpin = string.IsNullOrEmpty(_userInfoProvider.Experience) ||
                               _userInfoProvider.Experience == "0";

            if (_piggyBankService.IsPiggyBankPopupShown || isFirstSpin || _piggyBankService.Data == null)
            {
                return;
            }

            bool shown = await _commandFactory.Get<IShowPiggyBankInfoPopupCommand>()
                .Execute(this, _piggyBankService.Data.TotalCoins, _trsSessionStateProvider.IsTrsEnabled);

            if (shown)
            {
                _piggyBankService.MarkPiggyBankPopupShown();
            }
        }

        /// <summary>
        /// Lotto is offered only when enabled and the bottom canvas still has a parent.
        /// ShowTournamaniaPanel and ScoreboardFadeInOnce are the methods here that detach that
        /// canvas from the arena root.
        /// </summary>
        protected async Task ShowLottoReady()
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.ENABLE_LOTTO_BONUS) &&
                _bottomPanelCanvas.Parent != null)
            {
                _arenaTouchHook.Cancel();
                await _commandFactory.Get<ShowLottoBonusReadyCommand>().Execute(this, ShowFadeForLotto);
            }
        }

        /// <summary>
        /// Forces a promotions refresh and then shows the tooltips. ShowPromoTooltips checks again
        /// whether the controller is alive after the await.
        /// </summary>
        protected async void UpdateAndShowPromoTooltips()
        {
            if (IsControllerAlive)
            {
                await _promotionsUpdateService.UpdatePromotions(forced: true);
                ShowPromoTooltips();
            }
        }

        /// <summary>
        /// Sends a promotions-updated event down the controller tree and refreshes the top panel's
        /// promo badges.
        /// </summary>
        protected void ShowPromoTooltips()
        {
            if (IsControllerAlive)
            {
                DispatchDivingEvent(new PromotionsUpdatedEvent());
                _topPanelPromotionController.ShowPromoBadges();
            }
        }

        /// <summary>
        /// When GdprShowDuringLoading is enabled this step returns a completed task and shows
        /// nothing.
        /// </summary>
        protected Task ProcessDataProtectionRegulation()
        {
            if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.GdprShowDuringLoading))
            {
                return Task.CompletedTask;
            }

            return this.CreateAndAddController<DataProtectionRegulationController, Unit>(_controllerContext,
                OverlayFactory);
        }

        protected void ProcessSlotoClubMessages()
        {
            _gameSession.SlotoClubModelRepository.ShowOnStartReminderMessage();
        }

        protected void ShowPendingMessage()
        {
            _pushService.ShowPendingMessage();
        }

        /// <summary>
        /// Skipped entirely for login modes without email reminder support.
        /// </summary>
        protected async Task ProcessEmailReminder()
        {
            if (!_loginModeProvider.Current.SupportsEmailReminders)
            {
                Log.Info(LogCategory.Social | LogCategory.Feature,
                    "Email reminders are not supported by current login mode.");
                return;
            }

            // The argument is true for every source except Login, so arriving straight from login
            // passes false.
            bool shouldShow = await _emailReminderService.ShouldInArena(UserCameFromSource != ArenaNavigationSource.Login);
            if (IsControllerAlive && shouldShow)
            {
                await this.CreateAndAddController<EmailReminderPopupController, Unit>(_controllerContext, OverlayFactory);
            }
        }

        /// <summary>
        /// Pairs with OnStop, which removes this handler if the bonus controller exists.
        /// </summary>
        protected void SubscribeToLottoSoon()
        {
            _bonusController.LottoSoonPopupShowed += OnLottoSoonPopupShowed;
        }

        protected Task ShowRegistrationReminderForBackToLobby()
        {
            return _genericProxy.Execute("SM.RegistrationReminders", "ShowRegistrationReminder",
                new ShowRegistrationReminderParams(RegistrationReminderTriggers.ExitToLobby, ViewContext, StopToken));
        }

        protected Task TriggerSendGifts()
        {
            return _commandFactory.Get<ISendGiftsTriggerCommand>().Execute(this, SendGiftsTrigger.ExitToLobby);
        }

        /// <summary>
        /// The room is sent to the jackpots module as its integer value.
        /// </summary>
        protected Task RestoreJackpot()
        {
            RestoreJackpotParams eventParams = new RestoreJackpotParams {Room = (int)Room};
            return _restoreJackpotProxy.Execute("SM.Jackpots", "RestoreJackpot",
                eventParams);
        }

        protected void ShowJackpotAnnouncements()
        {
            _eventBusService.PublishSimple("SM.Jackpots", "ShowJackpotAnnouncement");
        }

        #region Classic room commands

        protected Task FromGameToClassicRoom()
        {
            return FromGameToClassicRoomFlow().Run();
        }

        /// <summary>
        /// Scrolls to any pending classic-room machine first, then runs the shared
        /// collect-free-spins steps.
        /// </summary>
        protected Task FromGameToCollectFreeSpinsInClassicRoom()
        {
            return new Flow(StopToken, nameof(FromGameToCollectFreeSpinsInClassicRoom))
                .WithVoid(ClassicRoomOpen, nameof(ClassicRoomOpen))
                .WithFlow(FromGameToCollectFreeSpinsFlow(), "FromGameToCollectFreeSpins").Run();
        }

        protected Task FromGameToTournamaniaInClassicRoom()
        {
            return new Flow(StopToken, nameof(FromGameToTournamaniaInClassicRoom))
                .WithTask(ShowTournamania, nameof(ShowTournamania))
                .WithFlow(FromGameToClassicRoomFlow(), nameof(FromGameToClassicRoom))
                .Run();
        }

        /// <summary>
        /// Logs the classic room start event, then handles the pending classic-room machine the
        /// same way ArenaRoomOpen handles the default room.
        /// </summary>
        protected void ClassicRoomOpen()
        {
            RenvatraAnalytics.LogEvent(ES.Event("SLOTO_CLASSIC_ROOM_START"));

            if (_gamerSettings.GameNumberToOpenInClassicRoom != -1)
            {
                _arenaGamesController.ScrollToGameOnStart(_gamerSettings.GameNumberToOpenInClassicRoom, GameLaunchSource.ClassicRoom);
                _gamerSettings.GameNumberToOpenInClassicRoom = -1;
            }
        }

        #endregion

        /// <summary>
        /// Fire-and-forget: the proxy call's task is not awaited.
        /// </summary>
        protected void UpdateJackpotProgressionInfo()
        {
            _genericProxy.Execute("SM.Jackpots", "UpdateProgression", null);
        }

        protected void UpdateMachinesBadges()
        {
            _genericProxy.Execute("MachinesBadges", "UpdateBadges", null);
        }

        #region Favorites screen commands

        protected Task FromGameToFavorites()
        {
            return FromGameToFavoritesFlow().Run();
        }

        protected Task FromGameToTournamaniaInFavorites()
        {
            return new Flow(StopToken, "FromGameToTournamaniaInFavoritesArena")
                .WithTask(ShowTournamania, nameof(ShowTournamania))
                .WithFlow(FromGameToFavoritesFlow(), "FromGameToFavoritesArena")
                .Run();
        }

        #endregion

        #region In-App commands

        protected void RequestInAppsForTriggerBackToLobby()
        {
            RequestInAppsForTrigger(InAppEventType.BackToLobby);
        }

        protected void RequestInAppsForTriggerSlotoCardsExitGallery()
        {
            RequestInAppsForTrigger(InAppEventType.SlotoCardsExitGallery);
        }

        /// <summary>
        /// Pulls in-app messages for the given trigger; the two other arguments are passed as null.
        /// </summary>
        private void RequestInAppsForTrigger(InAppEventType trigger)
        {
            _commandFactory.Get<IPullUserMessagesForSpecifiedTriggerCommand>()
                .Execute(trigger, null, null);
        }

        #endregion

        #endregion

        /// <summary>
        /// Classic and favorites rooms map to their own side-menu icons; every other room value
        /// maps to Lobby.
        /// </summary>
        private static FeatureIcon GetRoomsFeature(ArenaRoom room)
        {
            switch (room)
            {
                case ArenaRoom.ClassicSlotRoom:
                {
                    return FeatureIcon.Classics;
                }

                case ArenaRoom.FavoritesRoom:
                {
                    return FeatureIcon.Favorites;
                }

                default:
                {
                    return FeatureIcon.Lobby;
                }
            }
        }
    }
}
