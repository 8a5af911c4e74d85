/*
 * Connects slot-lifecycle messages on the event bus to a machine top-panel controller, which this
 * class builds, wires up and disposes. The constructor subscribes to the StartStopSlot channel.
 * The init message builds the panel asynchronously and gives it its canvas, view context,
 * promotions sub-controller and touch hook, then registers it with SlotRootController and
 * announces completion. Start, stop, load and unload messages are forwarded to the panel only once
 * it exists. SlotRootController and Canvas must be assigned before the init message arrives, and
 * Dispose releases the panel and all subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using Core.Controllers.Infra.Events;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Screen;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Panels.Promotion.Top;
using BRITEVEX.Arena.Panels.TopPanelParts.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Jackpot.API.Parameters;
using SM.Machine.SSFF;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Jackpot;
using BRITEVEX.Promotions.Contracts.View;
using JackpotPromotionsViewBehavior = BRITEVEX.Machines.Jackpot.JackpotPromotionsViewBehavior;

namespace BRITEVEX.Arena.Adapters
{
    public class TopPanelAdapter : IDisposable
    {
        /// <summary>
        /// Assigned in PrepareTopPanelController and later read by the jackpot view swap and by
        /// ShowPromoBadges.
        /// </summary>
        private ITopPanelAllPromotionsController _topPanelPromotionController;
        
        private readonly ControllerFactory _controllerFactory;
        private readonly IEventBusService _eventBusService;
        private readonly GenericCommandProxy _commandProxy;
        
        /// <summary>
        /// Holds every bus subscription made in the constructor so that Dispose can release them
        /// together.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        private IFaceliftMachinesTopPanel MachineTopPanel { get; set; }
        
        private TouchHook.Factory _touchHookFactory;
        public SlotRootController SlotRootController { get; set; }
        public ContainerNode Canvas { get; set; }

        public TopPanelAdapter(
            ControllerFactory controllerFactory,
            IEventBusService eventBusService,
            GenericCommandProxy commandProxy,
            TouchHook.Factory touchHookFactory)
        {
            _touchHookFactory = touchHookFactory;
            _controllerFactory = controllerFactory;
            _eventBusService = eventBusService;
            _commandProxy = commandProxy;

            {
                // The null-conditional calls make lifecycle messages that arrive before
                // initialization finishes do nothing.
                _subscriptions.Add(_eventBusService.SubscribeSimple(EventBusNames.StartStopSlot, EventBusNames.TopPanelStart, () =>
                {
                    MachineTopPanel?.GetControllerBase.Start();
                }));
                _subscriptions.Add(_eventBusService.SubscribeSimple(EventBusNames.StartStopSlot, EventBusNames.TopPanelStop, () =>
                {
                    MachineTopPanel?.GetControllerBase.Stop();
                }));
                _subscriptions.Add(_eventBusService.SubscribeSimple(EventBusNames.StartStopSlot, EventBusNames.TopPanelLoad, () =>
                {
                    MachineTopPanel?.Load();
                }));
                _subscriptions.Add(_eventBusService.SubscribeSimple(EventBusNames.StartStopSlot, EventBusNames.TopPanelUnload, () =>
                {
                    MachineTopPanel?.Unload();
                }));
            }

            // The init message only starts the asynchronous build; completion is signalled
            // separately with EndInitTopPanel.
            _subscriptions.Add(_eventBusService.SubscribeSimple(EventBusNames.StartStopSlot, EventBusNames.InitTopPanel, InitTopPanelControllerHandler));
            _subscriptions.Add(_eventBusService.Subscribe<StartSlotDtoEvent>(EventBusNames.StartStopSlot, EventBusNames.TopPanelSetOrientation, 
                dto =>
                {
                    SetOrientationMode(dto.Orientation);
                }, null));
            _subscriptions.Add(_eventBusService.SubscribeSimple(EventBusNames.StartStopSlot, EventBusNames.TopPanelShowLevelUpAnimationStart, ShowLevelUpAnimation));

            _subscriptions.Add(_eventBusService.SubscribeSimple(EventBusNames.StartStopSlot, EventBusNames.SubscriptionsTopPanelReady, ShowPromoBadges));
        }

        /// <summary>
        /// As an async void bus callback it runs fire-and-forget. The stop-token checks after each
        /// await keep a stopping slot from getting a half-built panel attached. MachineTopPanel is
        /// assigned before the first check, so Dispose can still release a panel whose
        /// initialization was cancelled.
        /// </summary>
        private async void InitTopPanelControllerHandler()
        {
            MachineTopPanel = await CreateTopPanelController();
            
            if (SlotRootController.StopToken.IsCancellationRequested)
            {
                return;
            }

            MachineTopPanel.GetControllerBase.SetCanvas(FindTopPanelViewNode());
            await PrepareTopPanelController(MachineTopPanel);
            // Runs after PrepareTopPanelController because it overwrites views on the promotions
            // controller that Prepare created.
            HideTopPanelPromotionsInJackpotGame();
            
            if (SlotRootController.StopToken.IsCancellationRequested)
            {
                return;
            }
            // The panel is registered and EndInitTopPanel is published only when no stop was
            // requested at either check.
            SlotRootController.AddController(MachineTopPanel.GetControllerBase);
            _eventBusService.PublishSimple(EventBusNames.StartStopSlot, EventBusNames.EndInitTopPanel);
        }

        private ContainerNode FindTopPanelViewNode()
        {
            // Looks up the node by a fixed id; both panel creation and SetCanvas use this same
            // node.
            return Canvas.Root.FindById<ContainerNode>("MachineGameController.TopPanelView");
        }

        /// <summary>
        /// The end message is published only after the animation task completes, so listeners can
        /// sequence work after it. This needs the panel to be initialized already.
        /// </summary>
        private async void ShowLevelUpAnimation()
        {
            await MachineTopPanel.ShowLevelUpAnimation();
            _eventBusService.PublishSimple(EventBusNames.StartStopSlot, EventBusNames.TopPanelShowLevelUpAnimationEnd);
        }

        /// <summary>
        /// CreateTopPanelAllPromotionsController reads MachineTopPanel.PromotionView rather than
        /// the parameter, so MachineTopPanel must already be assigned, as the init handler does
        /// first.
        /// </summary>
        private async Task PrepareTopPanelController(IFaceliftMachinesTopPanel topPanelController)
        {
            topPanelController.GetControllerBase.SetViewContext(SlotRootController.ViewContext);
        
            _topPanelPromotionController = await CreateTopPanelAllPromotionsController(SlotRootController.ViewContext);
            topPanelController.GetControllerBase.AddController(_topPanelPromotionController.GetControllerBase);
         
            // The promotions controller is already attached at this point; a stop only skips the
            // touch hook and the back-button wiring.
            if (SlotRootController.StopToken.IsCancellationRequested)
            {
                return;
            }

            ContainerNode rootView = Canvas.Root.FindById<ContainerNode>("rootViewForTouch");
            // Builds the hook on the rootViewForTouch node, passing an empty node array.
            TouchHook touchHook = _touchHookFactory.Invoke("MachineTouchHook", rootView, Array.Empty<AbstractNode>());

            topPanelController.SetTouchHook(touchHook);

            topPanelController.ShowBackButton(SlotRootController.Room, SlotRootController.GameInfo.IsAdventureRoom);

            // In an adventure room the back button opens the arena at ArenaDestination.Adventure;
            // in other rooms it uses the default OpenArenaEvent.
            var backEvent = SlotRootController.GameInfo.IsAdventureRoom
                ? new OpenArenaEvent(ArenaDestination.Adventure)
                : OpenArenaEvent.Default;
            
            // The handler captures the event chosen above, so the back destination is fixed when
            // the panel is prepared.
            topPanelController.BackAction += () =>
            {
                SlotRootController.DispatchDivingEvent(BRITEVEX.Machines.Controllers.Events.ManualExitEvent.FromEvent(backEvent));
            };
        }

        private void HideTopPanelPromotionsInJackpotGame()
        {
            var param = new JackpotEnabledForGameCommandParam()
            {
                gameId = SlotRootController.GameInfo.GameId,
                jackpotId = SlotRootController.Jackpot.JackpotId,
            };

            // Blocking query on the SM.Jackpots command channel, keyed by this game's id and its
            // jackpot id.
            bool jackpotEnabled = _commandProxy.ExecuteSync<bool>("SM.Jackpots", "JackpotEnabledForGame", param);
            if (jackpotEnabled)
            {
                // When a jackpot is enabled, one behavior wrapping the panel's promotion view
                // replaces all six promotion view slots, and JackpotEnabled is then announced on
                // SM.Jackpots.
                var behavior = new JackpotPromotionsViewBehavior(MachineTopPanel.PromotionView);
             _topPanelPromotionController.PromotionsView = behavior;
                _topPanelPromotionController.XpPromotionView = behavior;
                _topPanelPromotionController.LevelPromotionView = behavior;
                _topPanelPromotionController.PiggyPromotionView = behavior;
                _topPanelPromotionController.SRPromotionView = behavior;
                _topPanelPromotionController.SalePromotionView = behavior;
                _eventBusService.PublishSimple("SM.Jackpots", EventBusNames.JackpotEnabled);
            }
            
        }
        
        private void SetOrientationMode(GameOrientation orientation)
        {
            MachineTopPanel.SetOrientationMode(orientation);
        }

        private async Task<ITopPanelAllPromotionsController> CreateTopPanelAllPromotionsController(SYDENOR.Common.UI.IViewContext viewContext)
        {
            return await _controllerFactory
                .CreateEx<TopPanelAllPromotionsController>()
                .WithContext(viewContext)
                .Set(c => c.PanelApplicationState = SYDENOR.Common.GameState.ApplicationState.Slot)
                .Set(c => c.PromotionsView = MachineTopPanel.PromotionView)
                .BuildAsync();
        }

        private void ShowPromoBadges()
        {
            // Acts only when the controller is the concrete TopPanelAllPromotionsController, so
            // before initialization, while the field is null, the message is ignored.
            if (_topPanelPromotionController is TopPanelAllPromotionsController promotionsController)
            {
                // The update event is dispatched to the slot tree before the badges are shown.
                SlotRootController.DispatchDivingEvent(new PromotionsUpdatedEvent());
                promotionsController.ShowPromoBadges();
            }
        }

        private async Task<IFaceliftMachinesTopPanel> CreateTopPanelController()
        {
            var canvas = FindTopPanelViewNode();
            
            // The panel is built on the TopPanelView node with its state set to Slot; the view
            // context is attached later, during preparation.
            IFaceliftMachinesTopPanel result = await _controllerFactory
                .CreateEx<FaceliftMachineTopPanelController>()
                .WithCanvas(canvas)
                .Set(c => c.PanelApplicationState = SYDENOR.Common.GameState.ApplicationState.Slot)
                .BuildAsync();

            return result;
        }

        /// <summary>
        /// Releases the panel first, then every bus subscription.
        /// </summary>
        public void Dispose()
        {
            MachineTopPanel?.Dispose();
            _subscriptions.DisposeAll();
        }
        
    }
}
