/*
 * Tracks the top panel's view context and the current application state from event-bus messages,
 * subscribing as soon as it is constructed. A context update stores the context, marks it ready
 * and raises ViewContextChanged through the thread environment. A deinitialize message only drops
 * the state back to loading. Location updates set the application state, and any slot activity
 * update forces it to SlotGame.
 */
using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.GameState;
using SYDENOR.Common.View.Communication;
using Evtero.Ext;
using Evtero.Threading;
using SYDENOR.Common.UI;
using BRITEVEX.EventBusExtensions.Slots;


namespace BRITEVEX.Arena.Init
{
	public class ObservableViewContext : IObservableViewContext, IDisposable
	{
		/// <summary>
		/// Starts as an empty delegate, so raising it never needs a null check; Dispose swaps it
		/// back to drop every subscriber.
		/// </summary>
		public event Action ViewContextChanged = () => { };

		/// <summary>
		/// After TopPanelDeinitialized the last context is still held, but this turns false until
		/// the next context update.
		/// </summary>
		public bool CanViewContextShow => 
			_viewContextState == ViewContextState.Ready 
			&& ViewContext != null 
			&& ViewContext.IsAlive;

		public IViewContext ViewContext { get; private set; }

		public ApplicationState ViewContextApplicationState => _applicationState;

		private enum ViewContextState
		{
			Loading,
			Ready
		}

		private ViewContextState _viewContextState;
		private ApplicationState _applicationState;
		private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
		private readonly IEventBusSubscriber _eventBusSubscriber;
		private readonly IThreadEnvironment _threadEnvironment;

		public ObservableViewContext(IEventBusSubscriber eventBusSubscriber, IThreadEnvironment threadEnvironment)
		{
			_eventBusSubscriber = eventBusSubscriber;
			_threadEnvironment = threadEnvironment;
			Subscribe();
		}

		public void Dispose()
		{
			ViewContextChanged = () => { };
			_viewContextState = ViewContextState.Loading;
			Unsubscribe();
		}

		private void Subscribe()
		{
			_subscriptions.Add(_eventBusSubscriber.Subscribe<ApplicationState>(
				"SM.Arena:TopPanel",
				"TopPanelLocationUpdated",
				TopPanelLocationChanged));
			_subscriptions.Add(_eventBusSubscriber.Subscribe<IViewContext>(
				"SM.Arena:TopPanel",
				"TopPanelViewContextUpdated",
				OnTopViewContextUpdated));

			_subscriptions.Add(_eventBusSubscriber.SubscribeSimple(
				"SM.Arena:TopPanel",
				"TopPanelDeinitialized",
				() => _viewContextState = ViewContextState.Loading));
			
			_subscriptions.Add(_eventBusSubscriber.Subscribe<SlotActivityContext>(
				"SM.Machines:SlotActivities",
				"SlotActivitiesUpdated",
				ProcessSlotActivity));
		}

		private void ProcessSlotActivity(SlotActivityContext slotContext)
		{
			// The activity payload is not read: any update sets SlotGame, and only a later
			// location update changes it.
			_applicationState = ApplicationState.SlotGame;
		}
		
		private void Unsubscribe()
		{
			_subscriptions.DisposeAll();
		}

		private void OnTopViewContextUpdated(IViewContext context)
		{
			ViewContext = context;
			_viewContextState = ViewContextState.Ready;
			
			// The event is marshaled through the thread environment rather than raised directly
			// inside the bus callback.
			_threadEnvironment.MarshalAsync(ViewContextChanged);
		}
		
		private void TopPanelLocationChanged(ApplicationState applicationState)
		{
			_applicationState = applicationState;
		}
	}
}
