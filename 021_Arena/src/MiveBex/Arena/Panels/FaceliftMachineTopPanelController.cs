/*
 * Presents a FaceliftTopPanelController as the machine screen's top panel through
 * IFaceliftMachinesTopPanel. OnInitialize builds the inner controller in Arena state on this
 * controller's canvas, stores its panel in PropertyHolder and relays panel clicks into this
 * class's own events. It also adds a free-spins view and subscribes to two event bus messages that
 * show or hide the back button. Most public members read Panel back from PropertyHolder or call
 * into the inner controller, so they depend on OnInitialize having run. OnDispose disposes the bus
 * subscriptions.
 */
using Autofac;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Panels.UI.Facelift;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Contracts.Slots;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Promotions.Contracts.View;
using SM.StaticAssetsLoadingSettings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Panels {
    public class FaceliftMachineTopPanelController : ControllerBase, IFaceliftMachinesTopPanel {
        private readonly IControllerFactory _controllerContext;
        private readonly UIFactory _uiFactory;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly IInnerCircleAvailableSettings _innerCircleAvailableSettings;

        private FaceliftTopPanelController _topPanelController;
        private IFreeSpinIndicator _indicator;
        private List<IDisposable> _subscriptions;

        public FaceliftMachineTopPanelController(IControllerFactory controllerContext, UIFactory uiFactory,
            IEventBusSubscriber eventBusSubscriber, IInnerCircleAvailableSettings innerCircleAvailableSettings) {
            _controllerContext = controllerContext;
            _uiFactory = uiFactory;
            _eventBusSubscriber = eventBusSubscriber;
            _innerCircleAvailableSettings = innerCircleAvailableSettings;
            _subscriptions = new List<IDisposable>();
        }

        /// <summary>
        /// These events start with empty handlers so the relay lambdas in OnInitialize can invoke
        /// them without null checks.
        /// </summary>
        public event Action BackAction = () => { };

        public event Action CoinsAction = () => { };

        public event Action CheatTopPanelAction = () => { };

        public event Action ConfigInfinityCheatTopPanelAction = () => { };

        public AbstractNode TopPanel { get; protected set; }

        public ControllerBase GetControllerBase => this;

        /// <summary>
        /// The value comes from the inner controller. The setter ignores what is assigned, so the
        /// state stays at the Arena value set in OnInitialize.
        /// </summary>
        public ApplicationState PanelApplicationState {
            get => _topPanelController.PanelApplicationState;
            set { }
        }

        public IFreeSpinIndicator FreeSpinIndicator => _indicator;

        public IPromotionsView PromotionView { get; protected set; }

        /// <summary>
        /// The getter reads PropertyHolder instead of a field, so it has a value only after
        /// OnInitialize has run the setter. The setter registers the panel under its concrete type
        /// and under each interface it implements.
        /// </summary>
        private FaceliftTopPanel Panel {
            get => PropertyHolder.Get<FaceliftTopPanel>();
            set {
                PropertyHolder.Set(typeof(FaceliftTopPanel), value);
                PropertyHolder.SetAsImplementedInterfaces(value);
            }
        }

        private bool InnerCircleEnabled => _innerCircleAvailableSettings.IsAvailable;

        public void ShowBackButton() {
            Panel.ShowBackButton();
        }

        /// <summary>
        /// The room and adventure flag are ignored, so this behaves exactly like the parameterless
        /// overload.
        /// </summary>
        public void ShowBackButton(BRITEVEX.Contracts.Arena.ArenaRoom room, bool isAdventureRoom) {
            ShowBackButton();
        }

        public void Load() {
            Panel.Initialize();
        }

        /// <summary>
        /// The panel is deinitialized before its content hierarchy is unloaded.
        /// </summary>
        public void Unload() {
            Panel.Deinitialize();
            Panel.ContentManager.UnloadHierarchy();
        }

        public void SetOrientationMode(GameOrientation orientation) {
            _topPanelController.SetOrientationMode(orientation);
        }

        public Task ShowLevelUpAnimation() {
            return Panel.ShowLevelUpAnimation();
        }

        /// <summary>
        /// The hook goes to the panel and also to the inner controller.
        /// </summary>
        public void SetTouchHook(TouchHook touchHook) {
            Panel.SetTouchHook(touchHook);
            _topPanelController.SetTouchHook(touchHook);
        }

        protected override void OnInitialize() {
            // Configures the inner controller with ApplicationState.Arena and this controller's
            // canvas.
            _topPanelController = _controllerContext.CreateEx<FaceliftTopPanelController>()
                .Set(c => c.PanelApplicationState = ApplicationState.Arena)
                .WithCanvas(Canvas).Build();
            // Panel has to be assigned here, because every following line reads it back through
            // PropertyHolder.
            Panel = _topPanelController.Panel;
            TopPanel = Panel;
            PromotionView = Panel;

            // Each lambda looks up this class's event when a click happens. Handlers subscribed
            // after initialization therefore still receive clicks.
            Panel.CoinsBalanceClick += () => CoinsAction();
            Panel.CheatTopPanelClick += () => CheatTopPanelAction();
            Panel.ConfigInfinityCheatTopPanelClick += () => ConfigInfinityCheatTopPanelAction();
            Panel.BackClicked += () => BackAction();
            // The panel's back click and the inner controller's back-to-lobby action both raise
            // BackAction.
            _topPanelController.BackToLobbyAction += () => BackAction();

            // The two branches differ only in the last argument to Create: 1 when the inner circle
            // is available, 0 otherwise.
            var view = InnerCircleEnabled ?
                _uiFactory.Create<FaceliftFreeSpinsView, MultiSceneResourceAttribute>(true, 1) :
                _uiFactory.Create<FaceliftFreeSpinsView, MultiSceneResourceAttribute>(true, 0);
            Panel.AddFreeSpinIndicator(view);
            // The indicator wraps the view's FreeSpinsNode and is exposed through
            // FreeSpinIndicator.
            _indicator = new FreeSpinIndicator(view.FreeSpinsNode);

            // Attaches the inner controller as a child of this one.
            AddController(_topPanelController);

            // Each subscription handle is kept in _subscriptions so that OnDispose can release it.
            _subscriptions.Add(_eventBusSubscriber.SubscribeSimple("BRITEVEX.Machines:TopPanel", "HideTopPanelBackToLobbyButton", HideBackToLobbyButton));
            _subscriptions.Add(_eventBusSubscriber.SubscribeSimple("BRITEVEX.Machines:TopPanel", "ShowTopPanelBackToLobbyButton", ShowBackToLobbyButton));
        }

        private void ShowBackToLobbyButton() {
            Panel.ShowBackButton();
        }

        private void HideBackToLobbyButton() {
            Panel.HideBackButton();
        }

        protected override void OnStart() { }

        protected override void OnStop() { }

        /// <summary>
        /// The list is cleared after disposing, so a repeated OnDispose finds nothing left to
        /// dispose.
        /// </summary>
        protected override void OnDispose() {
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
        }

        /// <summary>
        /// The view context is forwarded only to the inner controller.
        /// </summary>
        protected override void OnViewContextChanged(IViewContext viewContext) {
            _topPanelController.SetViewContext(viewContext);
        }
    }
}
