/*
 * Builds and runs the lobby screen. It assembles a scene tree: a snapshot-backed root view holding
 * separate canvases for the game grid, the bottom panel, tournaments, the top panel and a
 * view-context layer, each getting its DrawOrder from the CanvasType enum. OnInitialize builds
 * that tree and the child controllers, with the top and bottom panels taken ready-made from
 * LoadJob. OnStart attaches the tree to Canvas and runs a long awaited chain of popups, deeplinks,
 * offers and intros before starting the panels. OnStop and OnDispose undo the subscriptions and
 * the scene objects. Clicks and bubbling events end the controller through Complete, which
 * resolves CompleteTask once with a ResultBase subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using Evtero.Scene;
using RemoteResources;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Env;
using SYDENOR.Common.Screen;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Arena.Arena.ClassicRoom;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.Arena.Arena.Tournamania;
using BRITEVEX.Arena.Boosters;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Panels.Promotion;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.BannerInLobby.Model;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.EmailReminder;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Machines.Views;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.Notifications.Controller;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Results;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.PiggyBank.Service;
using BRITEVEX.Shared.PiggyBank.View;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Tournamania;
using BRITEVEX.Shared.Tournamania.Views;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using BRITEVEX.Shared.TotalRewardsSocial.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Tournamania.View;
using XLog;
using GameIconViewModel = BRITEVEX.Shared.Common.Model.GameIconViewModel;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;
using RectangularTouchFilter = BRITEVEX.Shared.RectangularTouchFilter;

namespace BRITEVEX.Arena.Arena.Arena
{
    using Game = Evtero.Game;
    public class ArenaController : BRITEVEX.Shared.UIControllerBase, ICommandFactoryAware
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ArenaController");
        private readonly Game _game;
        private readonly RenvatraAnalytics _renvatraAnalytics;
        private readonly ICommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        private readonly LoyaltyService _loyaltyService;
        private readonly GamerSettings _gamerSettings;
        private readonly AppSettings _settings;
        private readonly ControllerFactory _controllerContext;
        private readonly GameIconViewModelBuilder _gameIconViewModelBuilder;
        private readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;
        private readonly RemoteResourceDownloadQueue<int, RemoteResource> _remoteResourceDownloadQueue;
        /// <summary>
        /// Holds only the non-dummy icon view models made in BuildArenaModel, each with Clicked and
        /// LongTap hooked. Banner lookups, LaunchGame, tournament progress toggles and free-spins
        /// mode all go through this list. ClearGames unhooks and empties it on dispose.
        /// </summary>
        private readonly List<GameIconViewModel> _games = new List<GameIconViewModel>();
        private readonly DynamicConfig.IDynamicConfig _dynamicConfig;
        private readonly ITournamaniaService _tournamaniaService;
        private readonly SYDENOR.Common.UI.ViewContext.ViewContext.Factory _viewContextFactory;
        private readonly IPiggyBankService _piggyBankService;
        private readonly PersonalOffersService _personalOffersService;
        private readonly IGalmeriaService _galmeriaService;
        private readonly IPaymentService _paymentService;
        private readonly EmailReminderService _emailReminderService;
        private readonly SocialNetworkUnauthorizedHandler _socialNetworkUnauthorizedHandler;
        private readonly ScreenController _screenController;

        private TopPanelController _topPanelController;
        private PushWithCouponController _pushWithCouponController;
        private ClassicRoomIntroPopup _classicRoomIntroPopup;
        private ArenaPanel _arenaPanel;
        private BottomPanelController _bottomPanelController;
        private SceneObject _topPanelCanvas;
        private SceneObject _arenaCanvas;
        private SceneObject _bottomPanelCanvas;
        /// <summary>
        /// Resolved by the first Complete call only. The _completeResultType check plus
        /// TrySetResult keep any later result from replacing the first.
        /// </summary>
        private readonly TaskCompletionSource<ResultBase> _completeSource = new TaskCompletionSource<ResultBase>();
        /// <summary>
        /// Type of the first result passed to Complete. Null means no outcome yet; any other value
        /// makes further Complete calls log an error and return.
        /// </summary>
        private Type _completeResultType;

        /// <summary>
        /// The constructor only stores dependencies, some of them in fields declared further down.
        /// No scene object, canvas or child controller exists until OnInitialize runs.
        /// </summary>
        public ArenaController(Game game,
            RenvatraAnalytics renvatraAnalytics,
            ICommandFactory commandFactory,
            GameSession gameSession,
            LoyaltyService loyaltyService,
            GamerSettings gamerSettings,
            AppSettings settings,
            UIFactory uiFactory,
            ControllerFactory controllerContext,
            GameIconViewModelBuilder gameIconViewModelBuilder,
            IOverlayFactory overlayFactory,
            IRemoteResourceManager<int, RemoteResource> remoteResourceManager,
            RemoteResourceDownloadQueue<int, RemoteResource> remoteResourceDownloadQueue,
            DynamicConfig.IDynamicConfig dynamicConfig,
            ITournamaniaService tournamaniaService,
            SYDENOR.Common.UI.ViewContext.ViewContext.Factory viewContextFactory,
            IPiggyBankService piggyBankService,
            PersonalOffersService personalOffersService,
            IGalmeriaService galmeriaService,
            IPaymentService paymentService,
            EmailReminderService emailReminderService,
            SocialNetworkUnauthorizedHandler socialNetworkUnauthorizedHandler,
            ScreenController screenController,
            TouchHookLazy.Factory touchHookFactory,
            MachinesStatistics machinesStatistics,
            BalanceUpdater balanceUpdater,
            BoostersService boostersService,
            BoostersTutorialService boostersTutorialService,
            IApplicationMarketplace marketplace)
            : base(uiFactory, overlayFactory)
        {
            _game = game;
            _renvatraAnalytics = renvatraAnalytics;
            _commandFactory = commandFactory;
            _gameSession = gameSession;
            _loyaltyService = loyaltyService;
            _gamerSettings = gamerSettings;
            _settings = settings;
            _controllerContext = controllerContext;
            _gameIconViewModelBuilder = gameIconViewModelBuilder;
            _remoteResourceManager = remoteResourceManager;
            _remoteResourceDownloadQueue = remoteResourceDownloadQueue;
            _dynamicConfig = dynamicConfig;
            _tournamaniaService = tournamaniaService;
            _viewContextFactory = viewContextFactory;
            _piggyBankService = piggyBankService;
            _personalOffersService = personalOffersService;
            _galmeriaService = galmeriaService;
            _paymentService = paymentService;
            _emailReminderService = emailReminderService;
            _socialNetworkUnauthorizedHandler = socialNetworkUnauthorizedHandler;
            _screenController = screenController;
            _touchHookFactory = touchHookFactory;
            _machineStatistics = machinesStatistics;
            _balanceUpdater = balanceUpdater;
            _marketplace = marketplace;
            _boostersService = boostersService;
            _boostersTutorialService = boostersTutorialService;
        }

        /// <summary>
        /// Awaited by whoever started this controller to learn how the lobby was left. It finishes
        /// when Complete first runs, with a LoginResult, LogoutResult, OpenRoomResult or
        /// OpenGameResult.
        /// </summary>
        public Task<ResultBase> CompleteTask
        {
            get { return _completeSource.Task; }
        }

        public ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        /// <summary>
        /// Creates an empty scene object that shares the root view's game and content manager, sets
        /// its DrawOrder to the enum's numeric value, and attaches it to _rootArenaView. It
        /// dereferences _rootArenaView, so it can only run after OnInitialize has created that
        /// view.
        /// </summary>
        private SceneObject CreateCanvasAndAddToHierarchy(CanvasType canvasType)
        {
            SceneObject canvas = new SceneObject(_rootArenaView.Game, _rootArenaView.ContentManager)
            {
                DrawOrder = (int) canvasType,
                Id = "ArenaController." + canvasType
            };

            _rootArenaView.AddChild(canvas);

            return canvas;
        }

        /// <summary>
        /// The numeric values, from ArenaPanel at 0 up to ViewContext at 4, become each canvas's
        /// DrawOrder. OnFullScreenBonusVisibilityChanged relies on ViewContext having the largest
        /// value, so the other four canvases are the ones it hides.
        /// </summary>
        enum CanvasType
        {
            ArenaPanel,
            BottomPanel,
            Tournamania,
            TopPanel,
            ViewContext
        }

        /// <summary>
        /// Read during OnInitialize by InitArena, InitClassicRoomIntroPopup and the promotion
        /// controllers, and throughout OnStart. It must be set before initialization for those
        /// reads to see it.
        /// </summary>
        public ArenaNavigationSource UserCameFromSource;

        protected override void OnInitialize()
        {
            // Only this snapshot object is added to Canvas in OnStart and removed in OnStop.
            // Everything under _rootArenaView therefore enters and leaves the screen together with
            // it.
            _snapshotBack = new SnapshotBackSceneObject(_game, _screenController.GameCoordinateSystem)
            {
                Id = "ArenaController._snapshotBack"
            };

            _rootArenaView = new SceneObject(_game, null)
            {
                Id = "ArenaController._rootArenaView"
            };

            _snapshotBack.AddView(_rootArenaView);

            // These two canvases are created before the Init methods add the arena, bottom and top
            // canvases. Their DrawOrder still comes from CanvasType, not from the order of
            // creation.
            _tournamaniaCanvas = CreateCanvasAndAddToHierarchy(CanvasType.Tournamania);
            _oldViewContextCanvas = CreateCanvasAndAddToHierarchy(CanvasType.ViewContext);


            // ViewContext is built on the snapshot object and has to exist before the Init calls
            // below, which hand it to the panel, promotion and coupon controllers.
            ViewContext = _viewContextFactory(_snapshotBack);
            _arenaTouchHook = _touchHookFactory("ArenaTouchHook");


            // InitBottom runs before InitTop, and both take their controllers from LoadJob, so
            // LoadJob must already be set when initialization starts.
            InitArena();
            InitBottom();
            InitTop();
            InitPushWithCoupon();
            InitClassicRoomIntroPopup();

            // For the three tournament destinations, the popup controller is prebuilt here with
            // the tab for that destination. ShowTournamania reuses it only if it reports Ready;
            // otherwise ShowTournamania builds a fresh one.
            if (Destination == ArenaDestination.TournamentDate || Destination == ArenaDestination.TournamentChess || Destination == ArenaDestination.TournamentTournaments)
            {
                _tournamaniaController = _controllerContext.CreateEx<TournamaniaPopupController>()
                    .WithContext(ViewContext.CreateChild())
                    .WithCanvas(_tournamaniaCanvas)
                    .Set(c => { c.DefaultTab = Destination.GetTab(); })
                    .Build();
            }

            ApplicationStateHolder.ApplicationState = ApplicationState.Arena;
        }


        /// <summary>
        /// Subscribed only at the end of OnStart. It first asks RequestPackageCommand whether the
        /// popup package is available and stops if not. The popup's RunUpdateBalance animates the
        /// balance to userBalance over the popup's own BalanceAnimDuration. Only a completed Share
        /// result runs ShareGiftCommand, which gets the win's rank, total player count and amount.
        /// </summary>
        private async void TournamaniaServiceOnTournamentWon(HistoryItemLight winInfo, double userBalance)
        {
            Log.Info(LogCategory.Feature, $"Show Tournament won popup for contest {winInfo.contestName}");

            var popupIsAvalible = await _commandFactory.Get<RequestPackageCommand>().For<TournamentWonPopup>().Execute(StopToken, ViewContext);
            if (!popupIsAvalible)
                return;

            OperationResult<SharingPopupResult> result = await this.CreateAndShowPopup(_overlayFactory, () =>
            {
                var popup = _uiFactory.CreateAndInitialize<TournamentWonPopup>().WithData(winInfo);
                popup.RunUpdateBalance = () => _balanceUpdater.UpdateBalance(userBalance, popup.BalanceAnimDuration);

                return popup;
            }, null, new NullShowingBeahaviour());

            if (result.IsCompleted && result.Result == SharingPopupResult.Share)
            {
                await _commandFactory.Get<ShareGiftCommand>().Execute(this, new ContestWinSharing(winInfo.rank, winInfo.totalPlayersCount, winInfo.amount), _overlayFactory);
            }
        }

        /// <summary>
        /// Runs the entry sequence in a fixed order: social intro, welcome screen, tournaments,
        /// registration reminder, deeplinks, first coupon, Lucy intro, in-app messages and offers.
        /// It then either launches free spins or starts the panels and shows the remaining popups.
        /// IsControllerAlive or StopToken is rechecked after several awaits, because the controller
        /// can be completed or stopped while a popup is open.
        /// </summary>
        protected override async void OnStart()
        {
            _renvatraAnalytics.LogEvent(() => new LobbyLoadedEvent());

            // Started without awaiting, so the package request runs while analytics and
            // subscriptions proceed. It is awaited later, just before HandleSocialIntro.
            Task<SocialIntroPopup> socialIntroTask = InitSocialIntro();

            // The time-to-arena timing is logged only the first time this setting is false.
            // Setting the flag right after means later lobby openings skip it.
            if (!_settings.HasUserAlreadyOpenedArena)
            {
                _renvatraAnalytics.LogTiming("time-to-arena");
                _settings.HasUserAlreadyOpenedArena = true;
            }

            if (Room == ArenaRoom.Classic)
            {
                _renvatraAnalytics.LogEvent(() => new SlotoClassicRoomStartEvent());
            }

            // Each subscription made here has a matching unsubscription in OnStop.
            _remoteResourceDownloadQueue.Downloaded += OnRemoteResourceDownloaded;
            _remoteResourceDownloadQueue.DownloadFailed += OnRemoteResourceDownloadQueueDownloadFailed;
            _socialNetworkUnauthorizedHandler.LoginRequire += SocialNetworkUnauthorizedHandlerOnLoginRequire;

            Canvas.AddChild(_snapshotBack);

            // freeSpinsLaunch can be switched on by the destination, a deeplink, the gift page or
            // an in-app message. Once it is on, the later sources are skipped and the method ends
            // in RunFreeSpins instead of starting the panels. For example, Destination FreeSpins
            // with FreeSpinsCount 10 skips deeplinks, the Lucy intro and in-apps, and shows a
            // popup for 10 free spins.
            bool freeSpinsLaunch = false;
            int freeSpinsAmount = 0;

            if (Destination == ArenaDestination.FreeSpins)
            {
                freeSpinsLaunch = true;
                freeSpinsAmount = FreeSpinsCount;
            }

            // Payment recovery runs only when the user arrives straight from login.
            if (UserCameFromSource == ArenaNavigationSource.Login)
            {
                _paymentService.RunRecovery();
            }

            _piggyBankService.Initialize();

            // Prepared in parallel with the steps below and shown only near the end.
            // ShowPiggyBankIntroPopup awaits this same task, so the preparation is never repeated.
            Task<PiggyBankInfoPopup> piggyBankIntroPrepareTask = PiggyBankIntroPrepare();

            await HandleSocialIntro(await socialIntroTask);

            await _commandFactory.Get<HandleWelcomeScreenCommand>().Execute(UserCameFromSource, this);

            // Uses the same three destinations that prebuilt the tournament controller in
            // OnInitialize, so ShowTournamania can reuse it.
            if (Destination == ArenaDestination.TournamentDate || Destination == ArenaDestination.TournamentChess || Destination == ArenaDestination.TournamentTournaments)
            {
                await ShowTournamania();

                if (!IsControllerAlive)
                    return;
            }

            if (UserCameFromSource == ArenaNavigationSource.Game)
            {
                await _commandFactory.Get<RegistrationReminderCommand>().Execute<RegistrationInfoForReminderPopup>(this, RegistrationReminderTriggers.Game, "back-to-lobby");

                if (!IsControllerAlive)
                    return;
            }

            if (!freeSpinsLaunch)
            {
                // Deeplinks are processed only when no free-spins launch is pending yet. A
                // CollectFreeSpins result takes over its own amount.
                var result = await _commandFactory.Get<ProcessDeeplinksCommand>().Execute(this);

                if (result.Type == DeeplinkResultType.CollectFreeSpins)
                {
                    freeSpinsLaunch = true;
                    freeSpinsAmount = result.FreeSpinsAmount;
                }

                if (StopToken.IsCancellationRequested)
                    return;
            }

            await _commandFactory.Get<ProcessFirstCouponCommand>().Execute(this);

            // The Lucy gift intro shows only on login, outside a free-spins flow, when the level
            // has reached display_lucy_intro_from_level, lucy_last_ts is 0 and the user has not
            // closed it before. The flag is saved only on a Click result, so any other outcome
            // leaves the intro eligible for the next login.
            if (!freeSpinsLaunch && UserCameFromSource == ArenaNavigationSource.Login && _gameSession.UserInfo.level >= _gameSession.UserInfo.display_lucy_intro_from_level &&
                _gameSession.UserInfo.lucy_last_ts == 0 && !_gamerSettings.HasExplicitlyClosedLucyIntro.Value)
            {
                var result = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<LucyGiftIntroPopup>().WithName(_gameSession.FirstName));

                if (result.IsCompleted)
                {
                    OperationResult<LucyGiftIntroPopupResult> dialogResult = await this.ShowPopup(result.Result);
                    if (dialogResult.IsCompleted && dialogResult.Result == LucyGiftIntroPopupResult.Click)
                    {
                        _gamerSettings.HasExplicitlyClosedLucyIntro.Value = true;

                        var openResult = await _commandFactory.Get<OpenGiftPageCommand>().Execute(this);

                        if (openResult.Result == OpenGiftPageCommand.Result.OpenFreeSpins)
                        {
                            freeSpinsLaunch = true;
                            freeSpinsAmount = openResult.FreeSpinsAmount;
                        }
                    }
                }
            }

            if (!IsControllerAlive)
                return;

            // In-app messages run only when no free-spins launch is pending.
            if (!freeSpinsLaunch)
            {
                InAppResult inAppResult = await RunInApps();
                if (inAppResult.Type == InAppResultType.CollectFreeSpins)
                {
                    freeSpinsLaunch = true;
                    freeSpinsAmount = inAppResult.FreeSpinsAmount;
                }
                else if (inAppResult.Type == InAppResultType.OpenTournamania)
                {
                    // OnOpenTournamania is async void, so the start sequence continues at once
                    // without waiting for the tournament view to close.
                    OnOpenTournamania();
                }
            }

            // Offers are triggered even when a free-spins launch is pending, before the branch
            // below.
            await TriggerOffer();

            if (!IsControllerAlive)
                return;

            // Free spins end the sequence here. The panels are never started, and the
            // TournamentWon and lotto subscriptions at the end of the method are not made.
            if (freeSpinsLaunch)
            {
                RunFreeSpins(freeSpinsAmount, withPopup: true);
                return;
            }

            // The panels are started only on this path. Purchase recovery then runs for the top
            // panel and the bonus controller one after the other.
            _topPanelController.Start();
            _bottomPanelController.Start();
            _bottomPanelController.BonusController.Start();

            await _topPanelController.RunPurchaseRecovery();
            await _bottomPanelController.BonusController.RunPurchaseRecovery();

            await _pushWithCouponController.Collect();

            await _boostersService.ShowExpired(this);

            await ShowClassicRoomIntroPopup();
            // The classic-room unlock popup shows only in the Classic room when the session
            // settings ask for it. The popup receives the number of games unlocked each time.
            if (Room == ArenaRoom.Classic && _gameSession.ClassicRoomSettings.ShowSlotoClassicsPopup)
            {
                var result = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<ClassicRoom3ExitingGamesPopup>());
                if (result.IsCompleted)
                {
                    _renvatraAnalytics.LogEvent(() => new SlotoClassicRoom3UnlockMsgEvent());
                    await this.ShowPopup(result.Result.WithMachinesCount(_gameSession.ClassicRoomSettings.GamesUnlockedEachTime));
                }
            }

            // The gift-sending trigger runs only for the Home room with the Lobby destination when
            // the user did not come from login.
            if (UserCameFromSource != ArenaNavigationSource.Login && Room == ArenaRoom.Home && Destination == ArenaDestination.Lobby && IsControllerAlive)
            {
                await _commandFactory.Get<SendGiftsTriggerCommand>().Execute(this, SendGiftsTrigger.ArenaInit);
            }

            if (!IsControllerAlive)
                return;

            await ShowPiggyBankIntroPopup(piggyBankIntroPrepareTask);

            // Tooltips and the pending rich message come after the piggy bank popup has closed.
            _topPanelPromotionController.ShowTooltips();
            _bottomPanelPromotionController.ShowTooltips();
            _galmeriaService.ShowPendingRichMessage();

            await ProcessEmailReminder();

            // The boosters tutorial starts only on login when the service allows its first step.
            // Both panels are hidden before the step's Show task is awaited.
            if (UserCameFromSource == ArenaNavigationSource.Login && IsControllerAlive && _boostersTutorialService.CanShowFirstStep)
            {
                var step = await _boostersTutorialService.GetFirstStep(this, _topPanelController.Panel);
                _topPanelController.Panel.HideAll();
                _bottomPanelController.Panel.HideAll();
                await step.Show;
            }

            // Subscribed last, so tournament-won popups and lotto-soon handling begin only once
            // the start sequence has run to this point.
            _tournamaniaService.TournamentWon += TournamaniaServiceOnTournamentWon;
            _bottomPanelController.BonusController.LottoSoonPopupShowed += OnLottoSoonPopupShowed;
        }

        /// <summary>
        /// The service is asked with true for any source other than login. Even when it answers
        /// yes, the reminder controller is added only in the Home room.
        /// </summary>
        private async Task ProcessEmailReminder()
        {
            if (!IsControllerAlive)
                return;

            bool showEmailReminder = await _emailReminderService.ShouldInArena(UserCameFromSource != ArenaNavigationSource.Login);
            if (showEmailReminder)
            {
                if (Room != ArenaRoom.Home)
                    return;

                await this.CreateAndAddController<EmailReminderPopupController, Unit>(_controllerContext, _overlayFactory);
            }
        }

        /// <summary>
        /// When the in-app controller does not complete, the method returns InAppResult.Default.
        /// Callers test its Type for CollectFreeSpins and OpenTournamania.
        /// </summary>
        private async Task<InAppResult> RunInApps()
        {
            OperationResult<InAppResult> result = await this.CreateAndAddController<InAppMessageController, InAppResult>(_controllerContext, _overlayFactory, c => c.IsFirstRun = UserCameFromSource == ArenaNavigationSource.Login);
            return result.IsCompleted ? result.Result : InAppResult.Default;
        }

        /// <summary>
        /// The overlay shown over ViewContext stays up until both awaits finish, because it is
        /// disposed at the end of the using block. Login picks the FreeChipsPopup trigger; every
        /// other source picks Jackpots.
        /// </summary>
        private async Task TriggerOffer()
        {
            using (_overlayFactory.Show(ViewContext))
            {
                await _personalOffersService.CompleteInitialize();

                var triggerType = UserCameFromSource == ArenaNavigationSource.Login ? TriggerType.FreeChipsPopup : TriggerType.Jackpots;
                await _personalOffersService.TriggerOffer(triggerType);
            }
        }

        /// <summary>
        /// Returns null when the popup was already shown, when Experience is 0, when the remote
        /// popup cannot be created, or when the controller stopped being alive meanwhile.
        /// ShowPiggyBankIntroPopup treats null as nothing to show.
        /// </summary>
        private async Task<PiggyBankInfoPopup> PiggyBankIntroPrepare()
        {
            await _piggyBankService.CompleteInitialize();

            if (!_piggyBankService.IsPiggyBankPopupShown && _gameSession.Experience > 0)
            {
                var result = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<PiggyBankInfoPopup>().WithAmount(_gameSession.PiggyBank.PromotionBalance));
                if (result.IsCompleted && IsControllerAlive)
                {
                    var piggy = result.Result;
                    PreparePiggyIntroPopupWithTotalRewardsValues(piggy);
                    return piggy;
                }
            }

            return null;
        }

        /// <summary>
        /// Holds a lock on ViewContext for the whole sequence. The overlay covers only the wait for
        /// preparation and the marking call, not the popup itself. The popup is marked as shown
        /// only after it closes, and only when one was actually prepared.
        /// </summary>
        private async Task ShowPiggyBankIntroPopup(Task<PiggyBankInfoPopup> prepareTask)
        {
            using (IViewContext viewContext = await ViewContext.Lock())
            {
                PiggyBankInfoPopup piggy;
                using (_overlayFactory.Show(viewContext))
                {
                    piggy = await prepareTask;
                }

                if (piggy != null)
                {
                    await this.ShowPopup(piggy, viewContext);
                    using (_overlayFactory.Show(viewContext))
                    {
                        await _piggyBankService.MarkPiggyBankPopupShown(viewContext, StopToken);
                    }
                }
            }
        }

        /// <summary>
        /// Reverses OnStart's subscriptions and detaches _snapshotBack from Canvas in ParentOnly
        /// mode. The scene tree itself is torn down later in OnDispose.
        /// </summary>
        protected override void OnStop()
        {
            _tournamaniaService.TournamentWon -= TournamaniaServiceOnTournamentWon;
            _remoteResourceDownloadQueue.Downloaded -= OnRemoteResourceDownloaded;
            _remoteResourceDownloadQueue.DownloadFailed -= OnRemoteResourceDownloadQueueDownloadFailed;
            _socialNetworkUnauthorizedHandler.LoginRequire -= SocialNetworkUnauthorizedHandlerOnLoginRequire;
            _bottomPanelController.BonusController.LottoSoonPopupShowed -= OnLottoSoonPopupShowed;
            Canvas.RemoveChild(_snapshotBack, ComponentRemoveMode.ParentOnly);
        }

        /// <summary>
        /// Unhooks the icon and panel events before disposing any scene object. The root view is
        /// first detached from the snapshot object so the two can then be disposed one after the
        /// other.
        /// </summary>
        protected override void OnDispose()
        {
            Log.Debug(LogCategory.Application | LogCategory.Dispose, "Disposing Arena...");

            ClearGames();

            _arenaPanel.ClassicRoomButtonClicked -= OnClassicRoomButtonClicked;
            _arenaPanel.BannerLoaded -= OnBannerLoaded;
            _arenaPanel.BannerClicked -= OnBannerClicked;
            _arenaPanel.GameClicked -= OnGameClicked;
            _arenaPanel.GameLongTap -= OnGameLongTap;
            _arenaTouchHook.Dispose();

            _snapshotBack.RemoveView(_rootArenaView, -1, ComponentRemoveMode.ParentOnly);
            _snapshotBack.Dispose();
            _rootArenaView.Dispose();

            ViewContext.Dispose();
        }

        /// <summary>
        /// The intro popup is created at init only when the classic-room feature is on, the
        /// settings ask for the intro, and the user came from login. ShowClassicRoomIntroPopup
        /// reads a null field as nothing to show.
        /// </summary>
        private void InitClassicRoomIntroPopup()
        {
            Log.Debug(LogCategory.Feature | LogCategory.Init, "Init Classic room intro popup");
            if (_gameSession.Features.Contains(GameFeature.FeatureClassicRoom)
                && _gameSession.ClassicRoomSettings.ShowIntroPopup
                && UserCameFromSource == ArenaNavigationSource.Login)
            {
                _classicRoomIntroPopup = _uiFactory.CreateAndInitialize<ClassicRoomIntroPopup>();
            }
        }

        /// <summary>
        /// Coming from the arena into the Classic room resets both stored game indexes to 0 before
        /// gameIndex is read, so the grid opens at index 0. Otherwise the stored index for the
        /// current room is passed to the panel.
        /// </summary>
        private void InitArena()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init Arena");

            if (UserCameFromSource == ArenaNavigationSource.Arena && Room == ArenaRoom.Classic)
            {
                _gamerSettings.LastOpenGame.Value = 0;
                _gamerSettings.LastOpenGameClassicRoom.Value = 0;
            }

            var arenaModel = BuildArenaModel();
            int gameIndex = Room == ArenaRoom.Home ? _gamerSettings.LastOpenGame.Value : _gamerSettings.LastOpenGameClassicRoom.Value;

            // The panel's GameClicked and GameLongTap route to the same handlers as each icon's
            // own events hooked in BuildArenaModel. OnDispose removes both sets.
            _arenaPanel = _uiFactory.CreateAndInitialize<ArenaPanel>();
            _arenaPanel.Initialize(arenaModel, gameIndex, _gameSession.Features.Contains(GameFeature.FeatureClassicRoom), Room == ArenaRoom.Classic);
            _arenaPanel.ClassicRoomButtonClicked += OnClassicRoomButtonClicked;
            _arenaPanel.BannerLoaded += OnBannerLoaded;
            _arenaPanel.BannerClicked += OnBannerClicked;
            _arenaPanel.GameClicked += OnGameClicked;
            _arenaPanel.GameLongTap += OnGameLongTap;

            _arenaCanvas = CreateCanvasAndAddToHierarchy(CanvasType.ArenaPanel);
            _arenaCanvas.AddChild(_arenaPanel);
        }

        /// <summary>
        /// Takes the preloaded top panel controller from LoadJob, shares the arena touch hook and
        /// ViewContext with it, and gives it its own canvas. The promotion controller becomes a
        /// child of the top panel controller, not of this controller.
        /// </summary>
        private void InitTop()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init top panel");

            _topPanelController = LoadJob.Top;
            _topPanelController.Panel.SetTouchHook(_arenaTouchHook);
            _topPanelController.SetViewContext(ViewContext);

            _topPanelCanvas = CreateCanvasAndAddToHierarchy(CanvasType.TopPanel);

            _topPanelController.SetCanvas(_topPanelCanvas);
            _topPanelController.PanelLocation = TopPanelController.Location.Lobby;
            _topPanelController.SetupSocialButton();
            _topPanelController.ToggleConnectionIndicator(true);
            AddController(_topPanelController);

            _topPanelPromotionController = _controllerContext.CreateEx<TopPanelPromotionController>()
                .WithContext(ViewContext)
                .Set(c =>
                {
                    c.PanelLocation = TopPanelController.Location.Lobby;
                })
                .Set(c =>
                {
                    c.NavigatedFrom = UserCameFromSource;
                })
                .Build();

            _topPanelController.AddController(_topPanelPromotionController);
        }

        /// <summary>
        /// Added as a child controller here. Its Collect step is awaited in OnStart only on the
        /// path without free spins.
        /// </summary>
        private void InitPushWithCoupon()
        {
            _pushWithCouponController = _controllerContext.CreateEx<PushWithCouponController>()
                .WithContext(ViewContext)
                .Build();
            AddController(_pushWithCouponController);
        }

        /// <summary>
        /// Mirrors InitTop for the bottom panel. The bonus controller also receives
        /// ShowFadeForLotto as a delegate and the view-context canvas to draw on.
        /// </summary>
        private void InitBottom()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "Init bottom panel");

            _bottomPanelController = LoadJob.Bottom;
            _bottomPanelController.Panel.SetTouchHook(_arenaTouchHook);
            _bottomPanelController.FullScreenBonusVisibilityChanged += OnFullScreenBonusVisibilityChanged;
            _bottomPanelController.SetViewContext(ViewContext);

            _bottomPanelCanvas = CreateCanvasAndAddToHierarchy(CanvasType.BottomPanel);

            _bottomPanelController.SetCanvas(_bottomPanelCanvas);
            _bottomPanelController.OpenTournamania += OnOpenTournamania;
            _bottomPanelController.BonusController.ShowFadeForLotto = ShowFadeForLotto;
            _bottomPanelController.BonusController.OldViewContextCanvas = _oldViewContextCanvas;
            AddController(_bottomPanelController);

            _bottomPanelPromotionController = _controllerContext.CreateEx<BottomPanelPromotionController>()
                .WithContext(ViewContext)
                .Set(c =>
                {
                    c.NavigatedFrom = UserCameFromSource;
                })
                .Build();

            _bottomPanelController.AddController(_bottomPanelPromotionController);
        }

        /// <summary>
        /// Sets Hidden on every SceneObject in the root view's components whose DrawOrder is below
        /// ViewContext (4). The arena, bottom, tournament and top canvases follow the full-screen
        /// bonus, while the view-context canvas stays visible.
        /// </summary>
        private void OnFullScreenBonusVisibilityChanged(bool isVisible)
        {
            foreach (SceneObject item in _rootArenaView.Components.All.OfType<SceneObject>().Where(c => c.DrawOrder < (int) CanvasType.ViewContext))
            {
                item.Hidden = isVisible;
            }
        }

        private TouchHookLazy _arenaTouchHook;
        private readonly TouchHookLazy.Factory _touchHookFactory;
        private readonly BoostersService _boostersService;
        private readonly BoostersTutorialService _boostersTutorialService;
        private TopPanelPromotionController _topPanelPromotionController;
        private BottomPanelPromotionController _bottomPanelPromotionController;
        private readonly MachinesStatistics _machineStatistics;


        /// <summary>
        /// Supplies the preloaded top and bottom panel controllers. It must be set before
        /// initialization.
        /// </summary>
        public ArenaLoadJob LoadJob;
        /// <summary>
        /// Read only when Destination is FreeSpins.
        /// </summary>
        public int FreeSpinsCount;
        private SnapshotBackSceneObject _snapshotBack;
        /// <summary>
        /// Chooses which games fill the grid, which stored game index is used, which analytics
        /// events are logged, and where the classic-room button leads.
        /// </summary>
        public ArenaRoom Room;
        public ArenaDestination Destination;
        private SceneObject _rootArenaView;
        private SceneObject _oldViewContextCanvas;
        private SceneObject _tournamaniaCanvas;
        /// <summary>
        /// Prebuilt for tournament destinations, then reset to null after the tournament view
        /// closes.
        /// </summary>
        private TournamaniaPopupController _tournamaniaController;
        private readonly BalanceUpdater _balanceUpdater;
        private readonly IApplicationMarketplace _marketplace;

        /// <summary>
        /// Shows the error only for a game that exists and is unlocked for the user's level and
        /// social status. It switches to the game's context before building any UI.
        /// </summary>
        private async void OnRemoteResourceDownloadQueueDownloadFailed(int gameId, RemoteResourceException ex)
        {
            GameModel game = _gameSession.Games.GetById(gameId);
            if (game == null || !game.IsUnlocked(_gameSession.UserInfo.level, _loyaltyService.SocialStatus))
                return;

            await SwitchContext.To(_game);

            Func<Popup<GenericPopupResult>> createPopup = () => _uiFactory
                .CreateAndInitialize<GenericPopup>()
                .WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_DownloadError)
                .WithText(string.Format(AppResources.Popups_line_FailedToDownloadGame, game.Name) + "\r\n" + AppResources.Popups_line_PleaseTryAgainEMark);
            await this.CreateAndShowPopup(createPopup);
        }

        /// <summary>
        /// Paired with UnRegister in OnGameLongTap when the user deletes a downloaded game.
        /// </summary>
        private void OnRemoteResourceDownloaded(int gameId)
        {
            _machineStatistics.Register(gameId);
        }

        /// <summary>
        /// Bubbled LogoutEvents end here through HandleEvent.
        /// </summary>
        void LogoutToStandalone()
        {
            Complete(new LogoutResult(this));
        }

        /// <summary>
        /// Filters the session's games by the room flag and asks the builder for icon view models,
        /// passing 8. Only non-dummy icons go into _games with handlers hooked. The full list,
        /// dummies included, goes to BuildModel with 8 again to produce the two-dimensional grid.
        /// </summary>
        private GameIconViewModel[,] BuildArenaModel()
        {
            GameModel[] gameInfos = Room == ArenaRoom.Classic
                ? _gameSession.Games.All.Where(g => g.IsClassicRoom).ToArray()
                : _gameSession.Games.All.Where(g => g.IsDefaultRoom).ToArray();

            List<GameIconViewModel> viewModels = _gameIconViewModelBuilder.Build(gameInfos, 8, Room == ArenaRoom.Classic);
            foreach (GameIconViewModel viewModel in viewModels)
            {
                if (viewModel.IsDummy) continue;

                _games.Add(viewModel);
                viewModel.Clicked += OnGameClicked;
                viewModel.LongTap += OnGameLongTap;
            }

            GameIconViewModel[,] model = _gameIconViewModelBuilder.BuildModel(viewModels, 8);

            return model;
        }

        /// <summary>
        /// Must mirror BuildArenaModel's subscriptions so disposed icons no longer call into this
        /// controller.
        /// </summary>
        private void ClearGames()
        {
            foreach (GameIconViewModel viewModel in _games)
            {
                viewModel.Clicked -= OnGameClicked;
                viewModel.LongTap -= OnGameLongTap;
            }
            _games.Clear();
        }

        /// <summary>
        /// Classic-room clicks are logged to analytics before LaunchGame runs.
        /// </summary>
        async void OnGameClicked(GameIconViewModel game)
        {
            Log.Trace(LogCategory.Application | LogCategory.Machine | LogCategory.Event, $"Game {game.GameModel.GameId} clicked");
            if (Room == ArenaRoom.Classic)
            {
                _renvatraAnalytics.LogEvent(() => new SlotoClassicRoomMachinePlayEvent(game.GameModel.GameId, game.GameModel.Name));
            }

            await LaunchGame(game);
        }

        /// <summary>
        /// Embedded unlocked games only get a cannot-remove popup. For any other game, removal is
        /// offered only when it is unlocked, not coming soon, not in maintenance and already
        /// downloaded. Confirming unregisters statistics, deletes the resource and logs the
        /// deletion. A locked game reaches the else branch and fails the unlocked check, so nothing
        /// is shown.
        /// </summary>
        async void OnGameLongTap(GameModel game)
        {
            Log.Trace(LogCategory.Application | LogCategory.Machine | LogCategory.Event, $"Try to remove game {game.GameId}");

            bool unlocked = game.IsUnlocked(_gameSession.UserInfo.level, _loyaltyService.SocialStatus);
            if (game.IsEmbedded && unlocked)
            {
                await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<CannotRemoveGamePopup>().WithGame(game.Name));
            }
            else
            {
                if (unlocked && game.IsComingSoon == false && game.IsMaintenance == false && _remoteResourceManager.IsDownloaded(game.GameId))
                {
                    OperationResult<bool> result = await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<RemoveGamePopup>().WithGame(game.Name));
                    if (result.IsCompleted && result.Result)
                    {
                        _machineStatistics.UnRegister(game.GameId);
                        _remoteResourceManager.Delete(game.GameId);
                        _renvatraAnalytics.LogEvent(() => new DeleteMachineEvent(TranFunnelId.Get(), 0, game.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the room: Home leads to Classic, and any other room leads back to Home.
        /// Analytics are logged only when leaving Home.
        /// </summary>
        private void OnClassicRoomButtonClicked()
        {
            if (Room == ArenaRoom.Home)
            {
                _renvatraAnalytics.TrackUI("/sloto_classics_button_clicked/");
                _renvatraAnalytics.LogEvent(() => new SlotoClassicRoomClickedEvent());
            }

            Complete(new OpenRoomResult(this, Room == ArenaRoom.Home ? ArenaRoom.Classic : ArenaRoom.Home));
        }

        private void OnBannerLoaded()
        {
            _renvatraAnalytics.TrackUI("/lobby-banner/poster-view/");
        }

        /// <summary>
        /// Ignored while the boosters tutorial is on the top panel. A launch-game banner acts only
        /// if its game id is in _games, so games outside the current room or dummy slots do
        /// nothing.
        /// </summary>
        private async void OnBannerClicked(Poster config)
        {
            if (_topPanelController.Panel.IsBoostersTutorial)
                return;

            _renvatraAnalytics.TrackUI("/lobby-banner/poster-click/");

            if (config.ActionType == PosterActionType.LaunchGame)
            {
                int gameId = ((LaunchGamePoster) config).GameId;
                GameIconViewModel game = _games.Find(g => g.GameModel.GameId == gameId);
                if (game != null)
                {
                    Log.Trace(LogCategory.Feature | LogCategory.Application | LogCategory.Event, $"Game {gameId} clicked from banner");
                    await LaunchGame(game);
                }
            }
            else if (config.ActionType == PosterActionType.OpenStore)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Application | LogCategory.Event, "Open payment page from banner");
                await _commandFactory.Get<OpenPaymentPageCommand>().Execute(this, TransactionSourceType.LobbyBanner, ApplicationState.Arena, PaymentPageTabs.Coins);
            }
            else if (config.ActionType == PosterActionType.Update)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Application | LogCategory.Event, "Open marketplace from banner");
                _marketplace.OpenUpdatePage();
            }
        }

        /// <summary>
        /// Looks up the icon with the same id in _games, which can be null if absent, and passes it
        /// to UpdateBannerState. It then runs GameLaunchController with the icon's own free-spins
        /// mode.
        /// </summary>
        private async Task LaunchGame(GameIconViewModel game)
        {
            GameIconViewModel gameForBanner = _games.Find(g => g.GameModel.GameId == game.GameModel.GameId);
            _arenaPanel.UpdateBannerState(gameForBanner);
            await this.CreateAndAddController<GameLaunchController, Unit>(_controllerContext, _overlayFactory, c =>
            {
                c.Game = game;
                c.IsFreeSpinsMode = game.IsFreeSpinsMode;
                c.LaunchSource = GameLaunchSource.ArenaPanel;
            });
        }

        /// <summary>
        /// async void, so callers such as event handlers and OnStart carry on without waiting.
        /// </summary>
        private async void OnOpenTournamania()
        {
            await ShowTournamania();
        }

        /// <summary>
        /// Standalone users get tournaments only when tournamania:available_in_sa is true. Below
        /// tournamania:min_level a level-info popup is shown instead. For example, with min_level
        /// 10 and user level 7, the popup is built with AsLevelInfo(10).
        /// </summary>
        private async Task ShowTournamania()
        {
            if (_gameSession.LoginMode != LoginMode.Standalone || _dynamicConfig.Get<bool>("tournamania:available_in_sa"))
            {
                Log.Info(LogCategory.Feature, "Show tournaments for Facebook user");

                int minLevel = _dynamicConfig.Get<int>("tournamania:min_level");
                if (_gameSession.UserInfo.level >= minLevel)
                {
                    // When the prebuilt controller is missing or not Ready, a new one is built
                    // under a locked view context with an overlay. Coin animations are stopped
                    // first.
                    TournamaniaPopupController tournamaniaController = _tournamaniaController;

                    if (tournamaniaController == null || !tournamaniaController.Ready)
                    {
                        using (IViewContext viewContext = await ViewContext.Lock())
                        {
                            _bottomPanelController.BonusController.StopCoinsAnimation();
                            using (_overlayFactory.Show(viewContext))
                            {
                                tournamaniaController = await _controllerContext.CreateEx<TournamaniaPopupController>()
                                                                                .WithContext(ViewContext.CreateChild())
                                                                                .WithCanvas(_tournamaniaCanvas)
                                                                                .BuildAsync();
                            }
                        }
                    }

                    // A controller that is still not Ready is added just long enough for its
                    // Result to finish and is then removed, without hiding the arena.
                    if (!tournamaniaController.Ready)
                    {
                        AddController(tournamaniaController);
                        await tournamaniaController.Result;

                        RemoveController(tournamaniaController);
                        return;
                    }

                    // While tournaments are shown, the back button holds the controller's close
                    // token and the connection indicator is off. Icons ignore progress, and the
                    // arena and bottom canvases are taken out of the root view.
                    _topPanelController.ShowBackButton(tournamaniaController.CloseTokenSource, Room);
                    _topPanelController.ToggleConnectionIndicator(false);

                    foreach (GameIconViewModel game in _games)
                    {
                        game.IgnoreProgress = true;
                    }

                    AddController(tournamaniaController);

                    _rootArenaView.RemoveChild(_arenaCanvas);
                    _rootArenaView.RemoveChild(_bottomPanelCanvas);
                    try
                    {
                        await tournamaniaController.Result;
                    }
                    finally
                    {
                        // The canvases are put back only if this controller is still alive, even
                        // when awaiting the result throws.
                        if (IsControllerAlive)
                        {
                            _rootArenaView.AddChild(_arenaCanvas);
                            _rootArenaView.AddChild(_bottomPanelCanvas);
                        }
                    }

                    // Restores progress display and refreshes each game model after the tournament
                    // view closes.
                    foreach (GameIconViewModel game in _games)
                    {
                        game.IgnoreProgress = false;
                        game.GameModel.Refresh();
                    }

                    RemoveController(tournamaniaController);
                    // Cleared so the next call builds a fresh controller instead of reusing this
                    // finished one.
                    _tournamaniaController = null;

                    if (IsControllerAlive)
                    {
                        // After leaving tournaments, the email reminder is checked with false and
                        // the gift-sending trigger runs, each only while the controller is alive.
                        if (await _emailReminderService.ShouldInArena(false) && Room == ArenaRoom.Home)
                        {
                            await this.CreateAndAddController<EmailReminderPopupController, Unit>(_controllerContext, _overlayFactory);
                        }

                        if (IsControllerAlive)
                        {
                            await _commandFactory.Get<SendGiftsTriggerCommand>().Execute(this, SendGiftsTrigger.ArenaInit);
                        }
                    }
                }
                else
                {
                    OperationResult<TournamaniaGenericPopup> popup = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<TournamaniaGenericPopup>(), false);
                    if (popup.IsCompleted)
                    {
                        await this.ShowPopup(popup.Result.AsLevelInfo(minLevel));
                    }
                }
            }
            else
            {
                Log.Info(LogCategory.Feature, "Tournamania is not available for standalone user");
                // Standalone users without tournament access see a connect-to-Facebook popup, but
                // only if its package is available.
                bool show = await _commandFactory.Get<RequestPackageCommand>().For<TournamaniaGenericPopup>().Execute(StopToken, ViewContext);
                if (show)
                {
                    await this.CreateAndShowPopup(() =>
                    {
                        TournamaniaGenericPopup popup = _uiFactory.CreateAndInitialize<TournamaniaGenericPopup>().AsConnectToFbInfo();
                        popup.ConnectToFacebook += async () => await ConnectToFacebook();
                        return popup;
                    });
                }
            }
        }

        /// <summary>
        /// Passes the current standalone session and user info to the login controller. A
        /// completed, non-null login bubbles a LoginEvent, which HandleEvent here maps to a
        /// LoginResult.
        /// </summary>
        private async Task ConnectToFacebook()
        {
            OperationResult<SocialNetworkUserInfo> result = await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(_controllerContext, _overlayFactory,
                c =>
                {
                    c.StandaloneAccountInfo = new AccountInfo(_gameSession.Session, _gameSession.UserInfo);
                    c.Source = "tournamania";
                });

            if (result.IsCompleted && result.Result != null)
            {
                DispatchBubblingEvent(new LoginEvent(result.Result));
            }
        }

        /// <summary>
        /// Shown once: the field is cleared after the popup closes, so a second call returns early.
        /// </summary>
        private async Task ShowClassicRoomIntroPopup()
        {
            if (_classicRoomIntroPopup == null)
                return;

            _renvatraAnalytics.LogEvent(() => new SlotoClassicRoomWelcomeEvent());
            Log.Debug(LogCategory.Feature, "Show Classic room intro popup");

            await this.ShowPopup(_classicRoomIntroPopup);
            _classicRoomIntroPopup = null;

            // The tooltip appears only when experience is above 0. Its first argument tells
            // whether the level has reached AllGamesUnlockLevel.
            if (_gameSession.UserInfo.experience > 0)
            {
                await _arenaPanel.ShowClassicRoomIntroTooltip(
                    _gameSession.UserInfo.level >= _gameSession.ClassicRoomSettings.AllGamesUnlockLevel,
                    _gameSession.ClassicRoomSettings.GamesUnlockedEachTime);
            }
        }

        /// <summary>
        /// Unsubscribes first, so further LoginRequire events while the login flow is open do not
        /// start another flow; nothing here subscribes it again. A completed, non-null login
        /// bubbles a LoginEvent; any other outcome bubbles LogoutEvent.Default.
        /// </summary>
        private async void SocialNetworkUnauthorizedHandlerOnLoginRequire()
        {
            _socialNetworkUnauthorizedHandler.LoginRequire -= SocialNetworkUnauthorizedHandlerOnLoginRequire;

            await SwitchContext.To(_game);

            OperationResult<SocialNetworkUserInfo> loginResult;
            // The child view context lives only for the login controller and is disposed once that
            // controller finishes.
            using (IViewContext loginViewContext = ViewContext.CreateChild())
            {
                loginResult = await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(_controllerContext, _overlayFactory,
                    c => c.Source = "relogin_in_arena",
                    viewContext: loginViewContext);
            }

            if (loginResult.IsCompleted && loginResult.Result != null)
            {
                DispatchBubblingEvent(new LoginEvent(loginResult.Result));
            }
            else
            {
                DispatchBubblingEvent(LogoutEvent.Default);
            }
        }

        /// <summary>
        /// Splits the screen at 70% of its height. The upper part gets a fade on the top panel
        /// canvas and the rest gets one on the arena panel, both with 0.8. For example, a screen
        /// 1000 high gives a 700-high fade above and a 300-high fade below. Disposing the returned
        /// object removes both.
        /// </summary>
        IDisposable ShowFadeForLotto()
        {
            Rectangle rect = _screenController.GameCoordinateSystem;
            int arenaHeight = (int) (rect.Height * 0.7f);

            var fadeForTopPanel = new FadeSceneObject(_topPanelCanvas.Game, _topPanelCanvas.ContentManager, 0.8f);
            fadeForTopPanel.Rectangle = new RectangleF(rect.Left, rect.Top, rect.Width, arenaHeight);
            _topPanelCanvas.AddChild(fadeForTopPanel);

            var fadeForArena = new FadeSceneObject(_arenaPanel.Game, _arenaPanel.ContentManager, 0.8f);
            fadeForArena.Rectangle = new RectangleF(rect.Left, rect.Top + arenaHeight, rect.Width, rect.Height - arenaHeight);
            _arenaPanel.AddChild(fadeForArena);

            var disposable = new DisposableSource(() =>
            {
                _topPanelCanvas.RemoveChild(fadeForTopPanel, ComponentRemoveMode.WithAllChildren);
                _arenaPanel.RemoveChild(fadeForArena, ComponentRemoveMode.WithAllChildren);
            });

            return disposable;
        }

        /// <summary>
        /// Maps bubbling navigation events to results. SwitchGameEvent takes its room from the
        /// game's IsClassicRoom flag and keeps the event's contest id. CollectFreeSpinsEvent starts
        /// free spins without the popup. Any other event goes to the base class.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is LoginEvent)
            {
                var eEvent = (LoginEvent) e;
                Complete(new LoginResult(this, eEvent.UserInfo));
                return true;
            }
            if (e is LogoutEvent)
            {
                LogoutToStandalone();
                return true;
            }
            if (e is SwitchGameEvent)
            {
                var eSwitchGame = (SwitchGameEvent)e;
                Complete(new OpenGameResult(this, eSwitchGame.GameId, eSwitchGame.GameId.IsClassicRoom ? ArenaRoom.Classic : ArenaRoom.Home, eSwitchGame.ContestId));
                return true;
            }
            if (e is CollectFreeSpinsEvent)
            {
                RunFreeSpins(((CollectFreeSpinsEvent) e).FreeSpinsAmount, withPopup: false);
                return true;
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Only the first call wins. For example, if OpenRoomResult has already completed the task,
        /// a later LoginEvent only logs an error and OpenRoomResult remains the outcome.
        /// </summary>
        private void Complete(ResultBase result)
        {
            if (_completeResultType != null)
            {
                Log.Error(LogCategory.Application | LogCategory.Core, $"Trying to set result {result.GetType().FullName} when it is already set to {_completeResultType.FullName}");
                return;
            }

            _completeResultType = result.GetType();
            Log.Info(LogCategory.Application | LogCategory.Core, $"Completing controller with result {_completeResultType.FullName}");
            _completeSource.TrySetResult(result);
        }

        /// <summary>
        /// Base for every outcome passed to Complete, tying it to this controller through
        /// ControllerResultBase.
        /// </summary>
        public class ResultBase : ControllerResultBase
        {
            public ResultBase(ArenaController controller)
                : base(controller)
            {
            }
        }

        public class LoginResult : ResultBase
        {
            public readonly SocialNetworkUserInfo SocialNetworkUserInfo;

            public LoginResult(ArenaController controller, SocialNetworkUserInfo socialNetworkUserInfo)
                : base(controller)
            {
                SocialNetworkUserInfo = socialNetworkUserInfo;
            }
        }

        public class LogoutResult : ResultBase
        {
            public LogoutResult(ArenaController controller)
                : base(controller)
            {
            }
        }

        public class OpenRoomResult : ResultBase
        {
            public readonly ArenaRoom Room;

            public OpenRoomResult(ArenaController controller, ArenaRoom room)
                : base(controller)
            {
                Room = room;
            }
        }

        /// <summary>
        /// ContestId defaults to -1 when no contest is given. HandleEvent always passes the event's
        /// own contest id.
        /// </summary>
        public class OpenGameResult : ResultBase
        {
            public readonly GameModel GameInfo;
            public readonly long ContestId;
            public ArenaRoom Room;

            public OpenGameResult(ArenaController controller, GameModel gameInfo, ArenaRoom room, long contestId = -1)
                : base(controller)
            {
                Room = room;
                GameInfo = gameInfo;
                ContestId = contestId;
            }
        }

        /// <summary>
        /// When the lotto-soon popup appears, the tooltips on both panels are reset and the arena
        /// touch hook is cancelled.
        /// </summary>
        private void OnLottoSoonPopupShowed()
        {
            _topPanelController.Panel.ResetTooltips();
            _bottomPanelController.Panel.ResetTooltips();
            _arenaTouchHook.Cancel();
        }

        /// <summary>
        /// Set from outside rather than through the constructor. InitSocialIntro, HandleSocialIntro
        /// and PreparePiggyIntroPopupWithTotalRewardsValues dereference it on their login and popup
        /// paths, so it must be set before OnStart.
        /// </summary>
        public TrsService TrsService { get; set; }

        /// <summary>
        /// Passes null as the view context, unlike the tournament requests, which pass ViewContext.
        /// </summary>
        private Task<bool> RequestSocialIntroPopup()
        {
            return _commandFactory.Get<RequestPackageCommand>()
                                  .For<SocialIntroPopup>()
                                  .Execute(StopToken, null);
        }

        /// <summary>
        /// Runs only on login, and only when TRS is enabled and neither the loyalty service nor TRS
        /// is in maintenance. Level-4 regular sessions with one of the two new-user registration
        /// states, or regular sessions in EXISTING_USER, get a popup whose view is chosen by the
        /// exact state string. Every other case, and any missing package, returns null.
        /// </summary>
        private async Task<SocialIntroPopup> InitSocialIntro()
        {
            if (UserCameFromSource != ArenaNavigationSource.Login)
                return null;

            SocialIntroPopup popup = null;

            if (TrsService.Enabled &&
                !_loyaltyService.IsMaintenance &&
                !TrsService.IsMaintenance)
            {
                if (_gameSession.UserInfo.level == 4 &&
                    _gameSession.SessionType == SessionType.Regular &&
                    (_gameSession.RegistrationState == "NEW_TELRANIA_USER" || _gameSession.RegistrationState == "NEW_RENVATRA_USER"))
                {
                    bool userrightsPacketDeployed = await RequestSocialIntroPopup();
                    if (!userrightsPacketDeployed)
                        return null;

                    popup = _uiFactory.CreateAndInitialize<SocialIntroPopup>();

                    if (_gameSession.RegistrationState == "NEW_TELRANIA_USER")
                    {
                        popup.ApplyNewUserView(_loyaltyService.SocialStatus);
                    }
                    else if (_gameSession.RegistrationState == "NEW_RENVATRA_USER")
                    {
                        // A first name is passed only for Facebook logins; other login modes get
                        // an empty string.
                        popup.ApplyTelraniaUserView(
                            _loyaltyService.SocialStatus,
                            _gameSession.LoginMode == LoginMode.Facebook
                                ? _gameSession.UserInfo.first_name
                                : string.Empty);
                    }
                }
                else if (_gameSession.RegistrationState == "EXISTING_USER" && _gameSession.SessionType == SessionType.Regular)
                {
                    var show = await RequestSocialIntroPopup();
                    if (!show)
                        return null;

                    popup = _uiFactory.CreateAndInitialize<SocialIntroPopup>();
                    popup.ApplyRenvatraUserView(_loyaltyService.SocialStatus, _loyaltyService.SocialStatus);
                }
            }

            return popup;
        }

        /// <summary>
        /// TrsService is notified whenever the popup was shown, whatever its result. Keep or Accept
        /// opens the reward widget unless maintenance has started meanwhile, in which case a
        /// maintenance popup shows. When no award was shown, the tier-up variant runs with false.
        /// </summary>
        public async Task HandleSocialIntro(SocialIntroPopup socialIntroPopup)
        {
            if (UserCameFromSource != ArenaNavigationSource.Login)
                return;

            Log.Info(LogCategory.Feature | LogCategory.Social, "Handle social intro");

            bool showAward = false;

            if (socialIntroPopup != null)
            {
                OperationResult<SocialIntroPopup.Result> socialIntroResult =
                    await ViewContext.ShowModal(socialIntroPopup, StopToken);

                TrsService.NotifyAboutIntroductionPopup();

                if (socialIntroResult.IsCompleted &&
                    (socialIntroResult.Result == SocialIntroPopup.Result.KeepClicked ||
                     socialIntroResult.Result == SocialIntroPopup.Result.AcceptClicked))
                {
                    if (_loyaltyService.IsMaintenance || TrsService.IsMaintenance)
                    {
                        await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>());
                    }
                    else
                    {
                        showAward = true;
                        await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(this);
                    }
                }
            }

            if (!showAward)
            {
                await _commandFactory.Get<OpenOneRewardWidgetIfTierUpCommand>().Execute(this, false);
            }
        }

        /// <summary>
        /// Switches the piggy bank popup to the total-rewards view only when TRS is enabled.
        /// </summary>
        public void PreparePiggyIntroPopupWithTotalRewardsValues(PiggyBankInfoPopup popup)
        {
            if (TrsService.Enabled)
            {
                popup.ApplyTotalRewardsSocialView();
            }
        }

        /// <summary>
        /// Awaits the optional popup, then puts every icon into free-spins mode and adds a selector
        /// overlay to the view-context canvas. An exclusive touch filter is placed on the overlay's
        /// inner area. Both panels are hidden, banner clicks are unhooked and the classic-room
        /// button is removed.
        /// </summary>
        private async void RunFreeSpins(int freeSpinsAmount, bool withPopup = true)
        {
            if (withPopup)
            {
                // Calls from HandleEvent pass withPopup false, so only OnStart's path shows the
                // amount, for example 5 free spins, before the mode changes.
                await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<SmallGenericPopup>().WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_GreatEMark, string.Empty)
                    .WithText(string.Format(AppResources.Popups_line_FreeSpinsReceived, freeSpinsAmount)),
                    viewContext: ViewContext);
            }

            var freeSpinsOverlay = _uiFactory.CreateAndInitialize<FreeSpinsOverlay>();

            foreach (GameIconViewModel game in _games)
            {
                game.IsFreeSpinsMode = true;
                game.GameModel.Refresh();
            }

            _oldViewContextCanvas.AddChild(freeSpinsOverlay);

            var filter = new RectangularTouchFilter(
                RectangularTouchFilter.Mode.HandleInside, "FreeSpinsSelector", ExclusivityState.Exclusive,
                freeSpinsOverlay.InnerArea);
            freeSpinsOverlay.EventFilters.Add(filter);

            _topPanelController.HideForFreeSpins();
            _bottomPanelController.HideForFreeSpins();

            _arenaPanel.BannerClicked -= OnBannerClicked;
            _arenaPanel.RemoveClassicRoomButton();
        }
    }
}
