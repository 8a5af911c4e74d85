/*
 * Creates and drives the machine top panel for each slot session, mostly through "StartStopSlot"
 * bus events. Start registers subscriptions that last until Dispose. SlotRootControllerBindedToTag
 * adds slot-scoped ones for InitTopPanel and SubscriptionsTopPanelReady. InitTopPanel builds a
 * FaceliftMachineTopPanelController on the slot canvas, gives it a promotions child controller and
 * a back button, and may swap the promotion views for jackpot games. It then attaches the panel to
 * the SlotRootController and publishes EndInitTopPanel. SceneDeinitialized disposes the panel, the
 * promotions controller and the slot-scoped subscriptions.
 */
using XLog;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View.CanvasFactory;
using Core.Controllers.Infra.Events;
using Core.TokenSources.Extensions;
using Evtero.Scene.V3;
using Evtero.Ext;
using BRITEVEX.Arena.Panels.Promotion.Top;
using BRITEVEX.Arena.Panels.TopPanelParts.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Jackpot.API.Parameters;
using SM.Machine.SSFF;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Jackpot;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Promotions.Contracts.View;
using SYDENOR.Common.EvteroAssets;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Promotions.Contracts;
using SYDENOR.Common.GameState;
using SYDENOR.Common.View;

namespace BRITEVEX.Arena.Panels.TopPanelParts
{
    public class TopPanelStarter : IModuleStartable, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TopPanelStarter");

        private readonly IEventBusService _eventBusService;

        private readonly GenericCommandProxy _commandProxy;
        /// <summary>
        /// When true, the jackpot check is skipped and the promotions controller keeps the panel's
        /// normal promotion view.
        /// </summary>
        private readonly bool _isOffline;
        /// <summary>
        /// Built in PrepareTopPanelController. ShowPromoBadges acts only when it is a
        /// TopPanelAllPromotionsController.
        /// </summary>
        private ITopPanelAllPromotionsController _topPanelPromotionController;
        /// <summary>
        /// Lives from Start to Dispose, while the next list holds only the current slot's
        /// subscriptions.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        private readonly List<IDisposable> _slotRelatedSubscriptions = new List<IDisposable>();

        private readonly ModulesOrchestrator _modulesOrchestrator;
        private readonly ControllerFactory _controllerFactory;
        /// <summary>
        /// Null before InitTopPanel completes and after SceneDeinitialized. The start, stop, load
        /// and unload handlers use ?. and ignore events then. The orientation and level-up handlers
        /// dereference it directly, so those events need a built panel.
        /// </summary>
        private IFaceliftMachinesTopPanel MachineTopPanel { get; set;}

        private readonly ICanvasFactoryProvider _factoryProvider;

        /// <summary>
        /// Updated from every JackpotResponse event and sent in the JackpotEnabledForGame request.
        /// </summary>
        private long _jackpotId;

        public TopPanelStarter(ModulesOrchestrator modulesOrchestrator, ControllerFactory controllerFactory,
            IEventBusService eventBusService, GenericCommandProxy commandProxy,
            ICanvasFactoryProvider factoryProvider, bool isOffline = false)
        {
            _controllerFactory = controllerFactory;
            _eventBusService = eventBusService;
            _commandProxy = commandProxy;
            _isOffline = isOffline;
            _modulesOrchestrator = modulesOrchestrator;
            _factoryProvider = factoryProvider;
        }

        public void Start()
        {
            _subscriptions.Add(_eventBusService.SubscribeSimple("StartStopSlot",
                "SlotRootControllerBindedToTag", OnSlotInitializationStarted));
            _subscriptions.Add(_eventBusService.SubscribeSimple("StartStopSlot",
                "TopPanelStart", () => MachineTopPanel?.GetControllerBase.Start()));
            _subscriptions.Add(_eventBusService.SubscribeSimple("StartStopSlot",
                "TopPanelStop", () => MachineTopPanel?.GetControllerBase.Stop()));
            _subscriptions.Add(_eventBusService.SubscribeSimple("StartStopSlot",
                "TopPanelLoad", () => MachineTopPanel?.Load()));
            _subscriptions.Add(_eventBusService.SubscribeSimple("StartStopSlot",
                "TopPanelUnload", () => MachineTopPanel?.Unload()));
            _subscriptions.Add(_eventBusService.Subscribe<StartSlotDtoEvent>("StartStopSlot",
                "TopPanelSetOrientation", (dto) => SetOrientationMode(dto.Orientation)));
            _subscriptions.Add(_eventBusService.SubscribeSimple("StartStopSlot",
                "TopPanelShowLevelUpAnimationStart", ShowLevelUpAnimation));
            _subscriptions.Add(_eventBusService.Subscribe<JackpotStartGameParams>("StartStopSlot",
                "JackpotResponse", (j) => _jackpotId = j.JackpotId));
            // This event comes from a different channel than the others, but it ends the
            // slot-scoped state set up by the events above.
            _subscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Machines:MachinesActivity", "SceneDeinitialized", OnSlotDeinitialized));
        }

        private void OnSlotInitializationStarted()
        {
            // Each SlotRootControllerBindedToTag event adds another InitTopPanel and
            // SubscriptionsTopPanelReady pair to this list.
            _slotRelatedSubscriptions.Add(_eventBusService.SubscribeSimple("StartStopSlot",
                "InitTopPanel", InitTopPanelControllerHandler));
            _slotRelatedSubscriptions.Add(_eventBusService.SubscribeSimple("StartStopSlot",
                "SubscriptionsTopPanelReady", ShowPromoBadges));
        }

        private SlotRootController GetSlotRootControllerFromOrchestrator()
        {
            // A tag bound to another type fails this cast with InvalidCastException; a missing
            // binding throws MissingFieldException.
            var controller = (SlotRootController)_modulesOrchestrator.GetByTag("SlotCompositeController");
            if (controller == null)
                throw new System.MissingFieldException("SlotRootController is not bound to its tag");
            return controller;
        }

        /// <summary>
        /// The panel is created first and the slot root looked up afterwards. Stop is checked after
        /// each await. The panel is added to the slot root only at the end, and EndInitTopPanel is
        /// published only then. If the slot is stopped midway, that event never fires.
        /// </summary>
        private async void InitTopPanelControllerHandler()
        {
            MachineTopPanel = await CreateTopPanelController();
            var slotRootController = GetSlotRootControllerFromOrchestrator();

            if (slotRootController.StopToken.IsCancellationRequested)
                return;

            // Sets the same container node used as the creation canvas in
            // CreateTopPanelController.
            MachineTopPanel.GetControllerBase.SetCanvas(FindTopPanelViewNode());
            await PrepareTopPanelController(MachineTopPanel, slotRootController);

            HideTopPanelPromotionsInJackpotGame(slotRootController.GameInfo.GameId);

            if (slotRootController.StopToken.IsCancellationRequested)
                return;

            slotRootController.AddController(MachineTopPanel.GetControllerBase);

            _eventBusService.PublishSimple("StartStopSlot", "EndInitTopPanel");
        }

        private ContainerNode FindTopPanelViewNode()
        {
            // Uses the factory under the same "SlotCompositeController" tag that the slot root
            // controller is looked up by.
            var factory = _factoryProvider.ResolveFactory("SlotCompositeController");
            return factory.ResolveContainer(2);
        }

        private async void ShowLevelUpAnimation()
        {
            // TopPanelShowLevelUpAnimationEnd is published only after the animation's task
            // completes.
            await MachineTopPanel.ShowLevelUpAnimation();
            _eventBusService.PublishSimple("StartStopSlot", "TopPanelShowLevelUpAnimationEnd");
        }

        private async Task PrepareTopPanelController(IFaceliftMachinesTopPanel topPanelController,
            SlotRootController slotRootController)
        {
            topPanelController.GetControllerBase.SetViewContext(slotRootController.ViewContext);
            // The promotions controller shares the slot's view context and becomes a child of the
            // top panel.
            _topPanelPromotionController = await CreateTopPanelAllPromotionsController(slotRootController.ViewContext);

            topPanelController.GetControllerBase.AddController(_topPanelPromotionController.GetControllerBase);

            if (slotRootController.StopToken.IsCancellationRequested)
                return;

            topPanelController.ShowBackButton(slotRootController.Room, slotRootController.GameInfo.IsAdventureRoom);

            topPanelController.BackAction += () =>
                GetSlotRootControllerFromOrchestrator().DispatchDivingEvent(new ManualExitEvent());
        }

        private void HideTopPanelPromotionsInJackpotGame(int gameId)
        {
            var request = new JackpotEnabledForGameCommandParam
            {
                gameId = gameId,
                jackpotId = _jackpotId
            };

            if (_isOffline) return;

            // Runs synchronously on the calling path. When it returns true, one
            // JackpotPromotionsViewBehavior wrapping the panel's PromotionView replaces all six
            // promotion view properties.
            if (_commandProxy.ExecuteSync<bool>("BRITEVEX.Jackpots", "JackpotEnabledForGame", request))
            {
                var viewBehavior = new JackpotPromotionsViewBehavior(MachineTopPanel.PromotionView);

                _topPanelPromotionController.PromotionsView = viewBehavior;
                _topPanelPromotionController.XpPromotionView = viewBehavior;
                _topPanelPromotionController.LevelPromotionView = viewBehavior;
                _topPanelPromotionController.PiggyPromotionView = viewBehavior;
                _topPanelPromotionController.SRPromotionView = viewBehavior;
                _topPanelPromotionController.SalePromotionView = viewBehavior;
            }
        }

        private void SetOrientationMode(SYDENOR.Common.Screen.GameOrientation orientation)
        {
            MachineTopPanel.SetOrientationMode(orientation);
        }

        /// <summary>
        /// MachineTopPanel must already be set, because its PromotionView is read during the build.
        /// </summary>
        private async Task<ITopPanelAllPromotionsController> CreateTopPanelAllPromotionsController(SYDENOR.Common.UI.IViewContext viewContext)
        {
            return await _controllerFactory.CreateEx<TopPanelAllPromotionsController>()
                .WithContext(viewContext)
                .Set(c => c.PanelApplicationState = ApplicationState.Machines)
                .Set(c => c.PromotionsView = MachineTopPanel.PromotionView)
                .BuildAsync();
        }

        private void ShowPromoBadges()
        {
            // Does nothing before a promotions controller exists or after SceneDeinitialized has
            // cleared it.
            if (_topPanelPromotionController is TopPanelAllPromotionsController promotionsController)
            {
                // Promotions listeners are notified through the slot root before the badges are
                // shown.
                GetSlotRootControllerFromOrchestrator().DispatchDivingEvent(new PromotionsUpdatedEvent());
                promotionsController.ShowPromoBadges();
            }
        }

        private async Task<IFaceliftMachinesTopPanel> CreateTopPanelController()
        {
            var parentNode = FindTopPanelViewNode();
            return await _controllerFactory.CreateEx<FaceliftMachineTopPanelController>()
                .WithCanvas(parentNode)
                .Set(c => c.PanelApplicationState = ApplicationState.Machines)
                .BuildAsync();
        }

        private void OnSlotDeinitialized()
        {
            // The panel is disposed before its promotions child, and both references are cleared
            // so later events find null.
            MachineTopPanel?.Dispose();
            MachineTopPanel = null;

            _topPanelPromotionController?.GetControllerBase.Dispose();
            _topPanelPromotionController = null;

            // Handlers stop here; the next SlotRootControllerBindedToTag adds fresh subscriptions
            // for the next slot.
            _slotRelatedSubscriptions.DisposeAll();
        }

        public void Dispose()
        {
            // Unlike OnSlotDeinitialized, this path also disposes the long-lived subscriptions
            // made in Start.
            Log.Info("TopPanelStarter disposed.");
            MachineTopPanel?.Dispose();
            _subscriptions.DisposeAll();
            _slotRelatedSubscriptions.DisposeAll();
            MachineTopPanel = null;
        }
    }
}
