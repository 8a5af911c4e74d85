/*
 * Ties the left side panel to the slot machine lifecycle through event bus messages. On Start it
 * subscribes to machine activity events. Scene initialization stores the slot view context and
 * adds adventure handlers. Composite slot controller initialization builds a
 * LeftPanelRestartableController under the slot root controller. Load, unload, clear layout and
 * restore layout messages are relayed to that controller. Scene deinitialization removes the
 * controller and drops the per-scene handlers. Panel width changes are published again on the bus.
 * The view context is read when the panel is built, so the panel receives it only if scene
 * initialization came first.
 */
using System;
using System.Collections.Generic;
using XLog;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View.CanvasFactory;
using Evtero.Ext;
using ControllerBase = SYDENOR.Common.Controllers.Infra.ControllerBase;
using Autofac;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Orchestrator.Registration;
using Evtero.Scene.V3;

namespace BRITEVEX.LeftSideBar
{
    public class LeftPanelStarter : IModuleStartable, IDisposable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("LeftPanelStarter");
		
		/// <summary>
		/// _subscriptions last for the module's lifetime, while _sideBarSubscriptions belong to one
		/// scene and are disposed on deinitialization.
		/// </summary>
		private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
		private readonly List<IDisposable> _sideBarSubscriptions = new List<IDisposable>();
		private readonly ModulesOrchestrator _modulesOrchestrator;
		private readonly IEventBusService _eventBusService;
		private readonly ICanvasFactoryProvider _factoryProvider;
		
		private LeftPanelRestartableController _leftPanelController;
		private IViewContext _slotViewContext;

		public LeftPanelStarter(ModulesOrchestrator modulesOrchestrator, IEventBusService eventBusService, ICanvasFactoryProvider factoryProvider)
		{
			_modulesOrchestrator = modulesOrchestrator;
			_eventBusService = eventBusService;
			_factoryProvider = factoryProvider;
		}

		public void Start()
		{
			_subscriptions.Add(_eventBusService.Subscribe<IViewContext>("BRITEVEX.Machines:MachinesActivity", "SceneInitialized", OnSlotInitialized));
			_subscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Machines:MachinesActivity", "SceneDeinitialized", OnSlotDeinitialized));
			_subscriptions.Add(_eventBusService.Subscribe<LeftPanelControllerParameters>("BRITEVEX.Machines:MachinesActivity", "CompositeSlotControllerInitialized", param => _leftPanelController = CreateSidePanel(param)));
			
			// The null-conditional calls make these messages do nothing while no panel exists, for
			// example after deinitialization.
			_subscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Machines:MachinesActivity", "Loaded", () => _leftPanelController?.Load()));
			_subscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Machines:MachinesActivity", "Unloaded", () => _leftPanelController?.Unload()));
			
			_subscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Machines:MachinesActivity", "ClearSlotLayout", () => _leftPanelController?.CollapsePanel()));
			_subscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Machines:MachinesActivity", "RestoreSlotLayout", () => _leftPanelController?.RestorePanel()));
			
			Log.Info("LeftPanelStarter was started.");
		}

		private void OnSlotDeinitialized()
		{
			// Removal uses the controller reference, so it has to happen before the field is
			// cleared; a null controller is skipped.
			RemoveControllerFromOrchestrator(_leftPanelController);
			
			_slotViewContext = null;
			_leftPanelController = null;
			_sideBarSubscriptions.DisposeAll();
		}

		private void OnSlotInitialized(IViewContext viewContext)
		{
			_slotViewContext = viewContext;
			// Each scene initialization adds the three adventure handlers again, and
			// deinitialization disposes them.
			AddSidebarHandlers();
		}
		
		private LeftPanelRestartableController CreateSidePanel(LeftPanelControllerParameters parameters)
		{
			// The controller factory is resolved from the orchestrator's container when the panel
			// is built.
			ControllerFactory factory = _modulesOrchestrator.ComponentContext.Resolve<ControllerFactory>();
			// Throws MissingFieldException when no controller carries the SlotCompositeController
			// tag.
			IControllerBase slotRootController = GetSlotRootControllerFromOrchestrator();

			// The panel's canvas is a container taken from the SlotController canvas factory.
			ContainerNode layoutCanvas = _factoryProvider.ResolveFactory("SlotController").ResolveContainer(2);
			// The new parameters object copies only the game id and the contest info from the
			// incoming one.
			LeftPanelControllerParameters leftPanelControllerParameters = new LeftPanelControllerParameters(parameters.GameId, parameters.ContestInfo);
			LeftPanelRestartableController slotController = factory.CreateEx<LeftPanelRestartableController>(leftPanelControllerParameters)
				.WithContext(slotRootController.ViewContext)
				.WithCanvas(layoutCanvas)
				.Set(c => c.SlotViewContext = _slotViewContext)
				.Build();
			
			// Width changes go to LeftSidePanelOnWidthChange, which publishes them on the bus.
			slotController.OnPanelWidthChanged += LeftSidePanelOnWidthChange;
			// The wrapper is attached to the slot root before it builds its inner panel, which
			// reuses the context and canvas set above.
			slotRootController.AddController(slotController);
			slotController.CreateLeftPanelController();
			
			return slotController;
		}

		private void AddSidebarHandlers()
		{
			_sideBarSubscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Adventures", "AdventureBackToMap", () =>
			{
				// Each adventure message becomes a bubbling OpenArenaEvent sent from the slot
				// root; if the root is missing, the handler throws.
				GetSlotRootControllerFromOrchestrator().DispatchBubblingEvent(new OpenArenaEvent(Contracts.Arena.ArenaDestination.AdventureMapFromWidget));
			}));
			
			_sideBarSubscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Adventures", "AdventureStepCompleted", () =>
			{
				GetSlotRootControllerFromOrchestrator().DispatchBubblingEvent(new OpenArenaEvent(Contracts.Arena.ArenaDestination.AdventuresMapMachineComplete));
			}));

			_sideBarSubscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Adventures", "AdventureFinished", () =>
			{
				GetSlotRootControllerFromOrchestrator().DispatchBubblingEvent(OpenArenaEvent.Default);
			}));
		}

		private void LeftSidePanelOnWidthChange(float width)
		{
			// Published on the StartStopSlot channel with the width as the payload.
			_eventBusService.Publish("StartStopSlot", "LeftPanelWidthChanged", width);
		}

		private void RemoveControllerFromOrchestrator(ControllerBase controller)
		{
			if (controller != null)
			{
				_modulesOrchestrator.RemoveController(controller);
			}
		}

		private IControllerBase GetSlotRootControllerFromOrchestrator()
		{
			IControllerBase controller = _modulesOrchestrator.GetByTag("SlotCompositeController");
			if (controller == null)
			{
				throw new MissingFieldException("SlotRootController is not bound to its tag");
			}

			return controller;
		}

		public void Dispose()
		{
			Log.Info("LeftPanelStarter disposed.");
			// Disposes the per-scene handlers, then the lifetime subscriptions, then the current
			// panel controller if there is one.
			_sideBarSubscriptions.DisposeAll();
			_subscriptions.DisposeAll();
			_leftPanelController?.Dispose();
		}
	}
}
