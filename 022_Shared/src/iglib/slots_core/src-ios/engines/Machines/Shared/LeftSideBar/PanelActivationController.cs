/*
 * Abstract base for a controller that supplies one feature panel to the left side panel on
 * request. Once initialized, it listens on the LeftSidePanel channel. On a content request it
 * checks whether the feature is enabled, builds the concrete panel controller in a container from
 * the SlotController canvas factory, attaches it to the tagged slot controller, and registers its
 * type and panel with the request. A release message detaches the panel controller again, and load
 * and unload messages pass to the current one. Subclasses supply the panel type and the creation
 * method, and may override the feature keys or IsEnabled.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View.CanvasFactory;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;
using ControllerBase = SYDENOR.Common.Controllers.Infra.ControllerBase;
using Evtero.Ext;
using Evtero.Scene.V3;

namespace BRITEVEX.LeftSideBar
{
	public abstract class PanelActivationController : ControllerBase
	{
		protected readonly ICanvasFactoryProvider FactoryProvider;
		protected readonly IEventBusSubscriber EventBusSubscriber;
		protected readonly IModulesOrchestrator Orchestrator;
		protected readonly IFeatureProvider FeatureProvider;

		protected GetLeftSidePanelRequest Request;
		protected List<IDisposable> Subscriptions = new List<IDisposable>();
		protected LeftPanelFeatureController PanelController;

		/// <summary>
		/// Both feature properties return default values unless a subclass overrides them.
		/// </summary>
		protected virtual GameFeatureString FeatureString { get; }
		protected abstract LeftPanelType Type { get; }
		protected abstract LeftPanelFeatureController CreatePanelController(ContainerNode leftPanelCanvas);
		protected virtual GameFeature Feature { get; }

		protected PanelActivationController(ICanvasFactoryProvider factoryProvider, IEventBusSubscriber eventBusSubscriber, IFeatureProvider featureProvider, IModulesOrchestrator orchestrator)
		{
			FactoryProvider = factoryProvider;
			EventBusSubscriber = eventBusSubscriber;
			FeatureProvider = featureProvider;
			Orchestrator = orchestrator;
		}

		protected override void OnInitialize()
		{
			Subscriptions.Add(EventBusSubscriber.Subscribe<GetLeftSidePanelRequest>("BRITEVEX.Machines:LeftSidePanel", "GetLeftSidePanelPlaceHolderContent", OnPanelRequested));
			Subscriptions.Add(EventBusSubscriber.SubscribeSimple("BRITEVEX.Machines:LeftSidePanel", "LeftSidePanelPlaceHolderContentReleased", OnPanelReleased));
			Subscriptions.Add(EventBusSubscriber.SubscribeSimple("BRITEVEX.Machines:LeftSidePanel", "Load",() => PanelController?.Load()));
			Subscriptions.Add(EventBusSubscriber.SubscribeSimple("BRITEVEX.Machines:LeftSidePanel",  "Unload",() => PanelController?.Unload()));
		}
		protected override void OnDispose()
		{
			Subscriptions.DisposeAll();
		}
		
		/// <summary>
		/// The panel counts as enabled when either the segment check or the feature id check
		/// passes. The default returns an already completed task, and overrides may complete later;
		/// OnPanelRequested awaits either.
		/// </summary>
		protected virtual Task<bool> IsEnabled()
		{
			return Task.FromResult(FeatureProvider.IsSegmentIdEnabled(Feature) || FeatureProvider.IsFeatureIdEnabled(FeatureString));
		}

		private async void OnPanelRequested(GetLeftSidePanelRequest request)
		{
			Request = request;
			// IsControllerAlive is checked after the await, so a controller disposed while
			// IsEnabled was pending builds nothing.
			if (await IsEnabled() && IsControllerAlive)
			{ 
				ICanvasFactory factory = FactoryProvider.ResolveFactory("SlotController");
				if (factory == null)
				{
					// Without the SlotController factory the request is dropped, although Request
					// has already been stored.
					return;
				}

				var leftPanelCanvas = factory.ResolveContainer(2);
				// The orchestrator is cast to IModulesOrchestratorTaggedControllers so the slot
				// controller can be found by its tag.
				var slotController = (Orchestrator as IModulesOrchestratorTaggedControllers).GetByTag("SlotController");
				
				PanelController = CreatePanelController(leftPanelCanvas);
				slotController.AddController(PanelController);
				
				request.RegisterPanel(Type);
				// A panel that already exists is added at once. Otherwise the Ready callback adds
				// it later, and NotReady unregisters the type registered above.
				if (PanelController.Panel != null)
				{
					request.AddPanel(PanelController.Panel);
				}
				else
				{
					PanelController.Ready = panel=> request.AddPanel(panel);
					PanelController.NotReady = () => request.UnregisterPanel(Type);
				}
			}
		}

		private void OnPanelReleased()
		{
			if (PanelController != null)
			{
				var slotController = (Orchestrator as IModulesOrchestratorTaggedControllers).GetByTag("SlotController");
				slotController.RemoveController(PanelController);
				
				// Clearing both fields makes a second release message do nothing until the next
				// request.
				Request = null;
				PanelController = null;
			}
		}
	}
}
