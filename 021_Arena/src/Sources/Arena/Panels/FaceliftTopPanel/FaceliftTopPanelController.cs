/*
 * Builds and runs the top panel. On initialize it creates a FaceliftTopPanel view, picking one of
 * two variants by the inner-circle setting, wires its click and orientation events, and creates
 * child controllers bound to that panel for the menu, balance, experience, offers, store bonus,
 * tooltips, SlotoClub and more. Each direct child goes through AddChildController, which also
 * records it so later view-context changes reach it. On start the panel is placed on the canvas
 * and the coins icon position is published on the event bus. On dispose the indication map is
 * cleared and a deinitialized event is published.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Controllers.Infra;
using Core.Controllers.Infra.Events;
using Core.Utils;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Components;
using Evtero.Threading;
using SYDENOR.Common.Async;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Controllers.Infra.Command;
using SYDENOR.Common.Events;
using SYDENOR.Common.GameState;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Settings;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.Arena.Commands;
using BRITEVEX.Arena.Panels.ComponentManager;
using BRITEVEX.Arena.Panels.MainMenu;
using BRITEVEX.Arena.Panels.Repository;
using BRITEVEX.Arena.Panels.TopPanelParts;
using BRITEVEX.Arena.Panels.TopPanelParts.Experience;
using BRITEVEX.Arena.Panels.TopPanelParts.SlotoClub;
using BRITEVEX.Arena.Panels.Tooltips;
using BRITEVEX.Arena.Panels.UI.Facelift;
using BRITEVEX.Arena.Panels.UI.TopPanelViews;
using BRITEVEX.Arena.StoreBonus.Controller;
using BRITEVEX.Arena.StoreBonus.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.FeatureOffer.Controller;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.PersonalOffers.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.Notifications.Controller;
using BRITEVEX.Shared.Notifications.View;
using BRITEVEX.Shared.PersonalOffers.Controller;
using BRITEVEX.Shared.SlotoClub.UI.Interfaces;
using BRITEVEX.Shared.StoreBonus.Events;
using SM.StaticAssetsLoadingSettings;
using BRITEVEX.TextResources;
using SYDENOR.Common.Algorithm;
using XLog;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Panels
{
    using Payments = BRITEVEX.Payments;

    public class FaceliftTopPanelController : ControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(FaceliftTopPanelController));
        /// <summary>
        /// Both intervals are in milliseconds, so 20 * 1000 gives 20000.
        /// </summary>
        public const int TooltipAutoHideInterval = 20 * 1000; // 20 sec
        public const int PiggyQuickBuyAutoHideInterval = 5 * 1000; // 5 sec
        private readonly RenvatraAnalytics _analytics;
        private readonly UIFactory _uiFactory;
        private readonly IControllerFactory _controllerContext;
        private readonly ICommandFactory _commandFactory;
        private readonly ISceneBehaviorProcessor _sceneBehaviorProcessor;

        /// <summary>
        /// Holds every controller that must follow this controller's view context: the direct
        /// children added through AddChildController, plus the SlotoClub balance controller, which
        /// is parented to the SlotoClub controller but still listed here.
        /// </summary>
        private readonly List<ControllerBase> _componentsControllers = new List<ControllerBase>();

        private readonly SlotoClubTopPanelBackgroundPresenter.Factory _slotoClubBackgroundPresenterFactory;
        private readonly FaceliftTopPanelComponentManager _componentManager;
        private readonly FaceliftTopPanelIndicationsMap _indicationsMap;
        private readonly IThreadEnvironment _threadEnvironment;
        private readonly IInnerCircleAvailableSettings _innerCircleAvailableSettings;
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _eventBusPublisher;

        /// <summary>
        /// Both events start with an empty handler, so they can be invoked without a null check
        /// even when nobody has subscribed.
        /// </summary>
        public event Action BackAction = () => {};
        public event Action BackToLobbyAction = () => {};

        private TopPanelBalanceController _balanceController;
        private PersonalOfferRootController _personalOfferController;
        private TopPanelExperienceController _experienceController;
        private TopPanelTrsController _trsController;
        private TopPanelMenuController _menuController;
        private DeeplinkingController _deeplinkingController;
        private MenuIndicatorController _menuIndicatorController;
        private RestorePaymentsController _restorePaymentsController;
        private StoreBonusTopPanelIndicatorController _storeBonusController;
        private TopPanelTooltipsController _tooltipsController;
        private SlotoClubController _slotoClubController;
        private SlotoClubTopPanelBackgroundPresenter _slotoClubBackgroundPresenter;
        private SlotoClubBalanceController _slotoClubBalanceController;

        public ApplicationState PanelApplicationState
        {
            get => PropertyHolder.Get<ApplicationState>();
            // Every assignment publishes TopPanelLocationUpdated, even when the value hasn't
            // changed. The menu controller copies this value once during OnInitialize, so later
            // assignments reach it only through the published event, not through this setter.
            set
            {
                PropertyHolder.Set(value);

                _eventBusPublisher.Publish("BRITEVEX.Arena:TopPanel", "TopPanelLocationUpdated", value);
            }
        }

        public ArenaNavigationSource NavigatedFrom
        {
            get => PropertyHolder.Get<ArenaNavigationSource>();
            set => PropertyHolder.Set(value);
        }

        public FaceliftTopPanel Panel
        {
            get => PropertyHolder.Get<FaceliftTopPanel>();
            // The getter reads by the concrete type, which is what the typeof(FaceliftTopPanel)
            // entry serves. The interface registration is added next to it and points at the same
            // instance.
            private set
            {
                PropertyHolder.Set(typeof(FaceliftTopPanel), value);
                PropertyHolder.SetAsImplementedInterfaces(value);
            }
        }

        private bool InnerCircleEnabled => _innerCircleAvailableSettings.IsAvailable;

        public FaceliftTopPanelController(
            RenvatraAnalytics analytics,
            UIFactory uiFactory,
            IControllerFactory controllerContext,
            ICommandFactory commandFactory,
            IEventBusPublisher eventBusPublisher,
            ISceneBehaviorProcessor sceneBehaviorProcessor,
            SlotoClubTopPanelBackgroundPresenter.Factory slotoClubBackgroundPresenterFactory,
            FaceliftTopPanelComponentManager componentManager,
            FaceliftTopPanelIndicationsMap indicationsMap,
            IThreadEnvironment threadEnvironment,
            IFeatureProvider featureProvider,
            IInnerCircleAvailableSettings innerCircleAvailableSettings)
        {
            _analytics = analytics;
            _uiFactory = uiFactory;
            _controllerContext = controllerContext;
            _commandFactory = commandFactory;
            _eventBusPublisher = eventBusPublisher;
            _sceneBehaviorProcessor = sceneBehaviorProcessor;
            _slotoClubBackgroundPresenterFactory = slotoClubBackgroundPresenterFactory;
            _componentManager = componentManager;
            _indicationsMap = indicationsMap;
            _threadEnvironment = threadEnvironment;
            _featureProvider = featureProvider;
            _innerCircleAvailableSettings = innerCircleAvailableSettings;
        }

        /// <summary>
        /// Pushes the new context to each recorded component controller before announcing it, so
        /// bus subscribers see the children already updated.
        /// </summary>
        protected override void OnViewContextChanged(IViewContext viewContext)
        {
            foreach (var controller in _componentsControllers)
            {
                controller.SetViewContext(viewContext);
            }

            _eventBusPublisher.Publish("BRITEVEX.Arena:TopPanel", "TopPanelViewContextUpdated", viewContext);
        }

        /// <summary>
        /// Panel must be assigned first because every child controller below is built against it.
        /// The fields for tooltips, personal offers, store bonus and restore payments are null
        /// until this method runs, so SetOrientationMode, SetTouchHook and RunPurchaseRecovery need
        /// it to have completed.
        /// </summary>
        protected override void OnInitialize()
        {
            Panel = InnerCircleEnabled
                ? _uiFactory.Create<FaceliftTopPanel, MultiSceneResourceAttribute>(true, (int)TopPanelTypeEnum.FaceliftInner)
                : _uiFactory.Create<FaceliftTopPanel, MultiSceneResourceAttribute>(true, (int)TopPanelTypeEnum.Facelift);

            // The orientation behavior is handed to the panel as owned, which ties its lifetime to
            // the panel's lifetime.
            var orientationStateBehaviorProcessor = _sceneBehaviorProcessor.AttachBehavior<ChangeOrientationStateBehavior>(Panel);
            Panel.AddOwnership(orientationStateBehaviorProcessor);

            orientationStateBehaviorProcessor.OrientationChanged += UpdateCoinIconPosition;

            // The buy button and the balance click lead to the same payment page. OpenPaymentPage
            // detaches both handlers while the page is open.
            Panel.BuyCoinsClick += OpenCoinsPaymentPage;
            Panel.CoinsBalanceClick += OpenCoinsPaymentPage;

            // BackClicked is also awaited by ShowBackButton(CancellationTokenSource), so a single
            // click can raise BackAction and complete that wait.
            Panel.BackClicked += () => BackAction();

            InitThemedDecoration();

            _slotoClubBackgroundPresenter = _slotoClubBackgroundPresenterFactory(Panel);

            Log.Debug(LogCategory.Application, "TopPanelMenuController creating");
            // The menu controller receives PanelApplicationState as it is at this moment, so
            // callers who want it seeded should set the property before initialization.
            _menuController = _controllerContext
                .CreateEx<TopPanelMenuController, IMainMenuView>(Panel)
                .Set(c => c.PanelApplicationState = PanelApplicationState)
                .Build();
            AddChildController(_menuController);

            Log.Debug(LogCategory.Application, "MenuIndicatorController creating");
            _menuIndicatorController = _controllerContext
                .CreateEx<MenuIndicatorController, IMenuIndicator>(Panel)
                .Build();
            AddChildController(_menuIndicatorController);

            Log.Debug(LogCategory.Application, "PersonalOfferButtonController creating");
            _personalOfferController = _controllerContext
                    .CreateEx<PersonalOfferRootController, IPersonalOfferButton>(Panel)
                    .Build();
            AddChildController(_personalOfferController);

            Log.Debug(LogCategory.Application, "TopPanelBalanceController creating");
            _balanceController = _controllerContext
                .CreateEx<TopPanelBalanceController, FaceliftTopPanel>(Panel)
                .Build();
            AddChildController(_balanceController);

            Log.Debug(LogCategory.Application, "TopPanelExperienceController creating");
            _experienceController = _controllerContext
                .CreateEx<TopPanelExperienceController, FaceliftTopPanel>(Panel)
                .Build();
            AddChildController(_experienceController);

            Log.Debug(LogCategory.Application, "TopPanelTrsController creating");
            _trsController = _controllerContext
                .CreateEx<TopPanelTrsController, ITotalRewardsView>(Panel)
                .Build();
            AddChildController(_trsController);

            AddTopLeftIconController();

            Log.Debug(LogCategory.Application, "StoreBonusTopPanelIndicatorController creating");
            _storeBonusController = _controllerContext
                    .CreateEx<StoreBonusTopPanelIndicatorController, IStoreBonusContainer>(Panel)
                    .Build();
            AddChildController(_storeBonusController);

            Log.Debug(LogCategory.Application, "RestorePaymentsController creating");
            _restorePaymentsController = _controllerContext
                .CreateEx<RestorePaymentsController>()
                .Build();
            AddChildController(_restorePaymentsController);

            Log.Debug(LogCategory.Application, "DeeplinkingController creating");
            _deeplinkingController = _controllerContext
                .CreateEx<DeeplinkingController>()
                .Build();
            AddChildController(_deeplinkingController);

            Log.Debug(LogCategory.Application, "TopPanelTooltipsController creating");
            _tooltipsController = _controllerContext
                .CreateEx<TopPanelTooltipsController>()
                .Build();
            AddChildController(_tooltipsController);

            // SlotoClub setup is kept in its own method because it also subscribes to ShowLobby
            // and may add the balance sub-controller.
            AddSlotoClubController();

            var featureOfferController = _controllerContext
                .CreateEx<FeatureOfferController>()
                .Build();
            AddChildController(featureOfferController);

            // Runs last so that the panel's indication containers exist before they are mapped and
            // announced.
            TopPanelIndicationInitialized();
        }

        /// <summary>
        /// The theme background is only ever switched on here; when the feature is off, the panel
        /// keeps its default background.
        /// </summary>
        private void InitThemedDecoration()
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.ChristmasTheme))
            {
                Panel.ChristmasBackGround_ShowChristmasBg();
            }
        }

        /// <summary>
        /// Exactly one of the two controllers is created, chosen by the profile-icon feature, and
        /// both bind to the panel's IIdentityView.
        /// </summary>
        private void AddTopLeftIconController()
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.UpdatedProfileIcon))
            {
                Log.Debug(LogCategory.Application, "TopPanelProfileController creating");
                var profileController = _controllerContext
                    .CreateEx<TopPanelProfileController, IIdentityView>(Panel)
                    .Build();
                AddChildController(profileController);
            }
            else
            {
                Log.Debug(LogCategory.Application, "TopPanelIdentityController creating");
                var identityController = _controllerContext
                    .CreateEx<TopPanelIdentityController, IIdentityView>(Panel)
                    .Build();
                AddChildController(identityController);
            }
        }

        private void TopPanelIndicationInitialized()
        {
            // The keys are the module names that subscribers look up; each maps to the panel
            // container where that module places its indicator.
            var indications = new Dictionary<string, ContainerNode>
            {
                { "PiggyBankModule", Panel.IndicationContainer },
                { "SecondCurrencyModule", Panel.SecondCurrencyContainer }
            };
         
            // The map is filled synchronously, while the TopPanelInitialized publish below is
            // handed to the thread environment instead of being sent inline.
            _indicationsMap.SetIndicationsMap(indications);
             
            _threadEnvironment.MarshalAsync(() =>
            {
                _eventBusPublisher.Publish("BRITEVEX.Arena:TopPanel", "TopPanelInitialized", indications);
            });
        }

        private void AddSlotoClubController()
        {
            Log.Debug(LogCategory.Application, "SlotoClubController creating");
            _slotoClubController = _controllerContext
                .CreateEx<SlotoClubController, FaceliftTopPanel>(Panel)
                .Build();
            // OnDispose unsubscribes this handler, so it must stay paired with that removal.
            _slotoClubController.ShowLobby += OnRedirectToLobby;
            AddChildController(_slotoClubController);

            // The separate balance controller is created only while the new SlotoClub top-panel
            // item feature is off. It is attached to the SlotoClub controller rather than to this
            // one, yet it is still listed for view-context propagation.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.NewSlotoClubTopPanelItem) == false)
            {
                Log.Debug(LogCategory.Feature | LogCategory.Api, "SlotoClubBalanceController creating");
                _slotoClubBalanceController = _controllerContext
                    .CreateEx<SlotoClubBalanceController, ISlotoClubBalanceView>(Panel)
                    .Build();
                _componentsControllers.Add(_slotoClubBalanceController);
                _slotoClubController.AddController(_slotoClubBalanceController);
            }
        }

        /// <summary>
        /// Inside a slot, leaving SlotoClub goes through BackToLobbyAction, which the owner
        /// handles. In any other state, a bubbling OpenDefaultRoomEvent asks the hierarchy to open
        /// the default room.
        /// </summary>
        private void OnRedirectToLobby()
        {
            if (PanelApplicationState == ApplicationState.Slot)
            {
                BackToLobbyAction();
                return;
            }
            DispatchBubblingEvent(new OpenDefaultRoomEvent());
        }

        /// <summary>
        /// Use this rather than AddController for direct children, otherwise they miss view-context
        /// updates from OnViewContextChanged.
        /// </summary>
        public void AddChildController(ControllerBase controller)
        {
            _componentsControllers.Add(controller);
            AddController(controller);
            Log.Debug(LogCategory.Application, $"{controller.GetType()} added");
        }

        public Task RunPurchaseRecovery()
        {
            return _restorePaymentsController.RunPurchaseRecovery();
        }

        /// <summary>
        /// Shows the back button and waits for its click. On a click, it cancels tokenSource so
        /// other waiters sharing it stop, then runs the back-to-lobby success command. Cancelling
        /// tokenSource from outside instead ends the wait through the catch below. Either way,
        /// finally hides the button and asks the social button to set itself up again.
        /// </summary>
        public async Task ShowBackButton(CancellationTokenSource tokenSource)
        {
            try
            {
                Panel.ShowBackButton();
                await TaskUtils.FromEvent(
                    s => Panel.BackClicked += s,
                    s => Panel.BackClicked -= s,
                    tokenSource.Token);
                tokenSource.Cancel();
                _commandFactory.Get<BackToLobbySuccessCommand>().Execute();
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature, "Cancel Back button click");
            }
            finally
            {
                Panel.HideBackButton();
                _eventBusPublisher.PublishSimple("BRITEVEX.Arena.Panels.TopPanelParts", "SetupSocialButtonEvent");
            }
        }

        /// <summary>
        /// Only shows the button; nothing here waits for the click or hides the button again.
        /// </summary>
        public void ShowBackButton()
        {
            Panel.ShowBackButton();
        }

        /// <summary>
        /// Landscape hides and stops tooltips, personal offers and the store bonus indicator. Any
        /// other orientation starts them again. Because the method is async void, callers can't
        /// await the store bonus start or stop.
        /// </summary>
        public async void SetOrientationMode(GameOrientation orientation)
        {
            Log.Debug($"{nameof(SetOrientationMode)}[{orientation}]");
            if (orientation == GameOrientation.Landscape)
            {
                _tooltipsController.HideTooltips();
                _tooltipsController.Stop();
                _personalOfferController.Stop();
                await _storeBonusController.StopAsync();
            }
            else
            {
                _tooltipsController.Start();
                _personalOfferController.Start();
                await _storeBonusController.StartAsync();
            }
        }

        /// <summary>
        /// The tooltips controller gets the same hook as the panel, so both react to the same
        /// touches.
        /// </summary>
        public void SetTouchHook(TouchHook touchHook)
        {
            Panel.SetTouchHook(touchHook);
            _tooltipsController.SetTouchHook(touchHook);
        }

        private void OpenCoinsPaymentPage()
        {
            OpenPaymentPage("LOBBY_BUY_COINS_CLICK", Payments.API.Model.TransactionSourceType.TopPanel_CoinBalance, Payments.API.Model.PaymentPageTabs.Coins);
        }

        /// <summary>
        /// Waits one frame so the orientation layout has applied before the coins container's world
        /// position is read and published.
        /// </summary>
        private async void UpdateCoinIconPosition()
        {
            await Panel.Game.NextFrameActionPass.To();
            _eventBusPublisher.Publish("BRITEVEX.Arena:Coins", "UpdateCommonCoinsAnimationFinishGlobalPosition", Panel.CoinsContainer.TransformModel.WorldTransform.Position);
        }

        /// <summary>
        /// The analytics event is logged before the page opens. Both coin click handlers are
        /// detached while the payment command is awaited, so repeated clicks can't open a second
        /// page, and they are reattached once it completes.
        /// </summary>
        private async void OpenPaymentPage(string eventName, Payments.API.Model.TransactionSourceType sourceType, Payments.API.Model.PaymentPageTabs pageTab)
        {
            _analytics.LogEvent(
                _analytics
                    .CreateEventBuilder(ES.Event(eventName))
                    .ApplyFunnel("transaction")
                    .Build());

            Panel.BuyCoinsClick -= OpenCoinsPaymentPage;
            Panel.CoinsBalanceClick -= OpenCoinsPaymentPage;
            await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(this, sourceType, pageTab, "");
            Panel.BuyCoinsClick += OpenCoinsPaymentPage;
            Panel.CoinsBalanceClick += OpenCoinsPaymentPage;
        }

        protected override void OnStart()
        {
            // The panel has to be on the canvas before its world transform is computed below.
            Canvas.AddChild(Panel);
            _tooltipsController.SetCanvas(Canvas);
            _slotoClubBackgroundPresenter.Initialize();
            _componentManager.InitializeComponents(ViewContext, Panel);
            // Recomputes world parameters so that the published coins position reflects the
            // panel's current placement on the canvas.
            Panel.CoinsContainer.TransformModel.CalculateWorldParams();
            _eventBusPublisher.Publish("BRITEVEX.Arena:Coins", "UpdateCommonCoinsAnimationFinishGlobalPosition", Panel.CoinsContainer.TransformModel.WorldTransform.Position);
        }

        protected override void OnStop()
        {
            // The panel is removed in dispose mode, so stopping also tears down the view.
            Canvas.RemoveChild(Panel, ComponentRemoveMode.Dispose);
        }

        protected override void OnDispose()
        {
            // Clearing the map before announcing deinitialization means subscribers reacting to
            // the event no longer find the old containers.
            _indicationsMap.Clear();
            _eventBusPublisher.PublishSimple("BRITEVEX.Arena:TopPanel", "TopPanelDeinitialized");
            _slotoClubController.ShowLobby -= OnRedirectToLobby;

            if (Panel != null)
            {
                Panel.BuyCoinsClick -= OpenCoinsPaymentPage;
                Panel.CoinsBalanceClick -= OpenCoinsPaymentPage;
                Panel.Dispose();
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Both handled events are consumed by returning true. Any other event falls through to
            // the base handler.
            if (e is OpenBuyCoinsEvent)
            {
                OpenCoinsPaymentPage();
                return true;
            }
            if (e is StoreBonusIndicationStatusChangedEvent storeBonusEvent)
            {
                // IndicationShown is mirrored straight onto the panel's store bonus indicator.
                Panel.SetStoreBonus(storeBonusEvent.IndicationShown);
                return true;
            }

            return base.HandleEvent(e);
        }

    }
}
