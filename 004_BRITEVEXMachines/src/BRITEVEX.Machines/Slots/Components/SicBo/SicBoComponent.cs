/*
 * Connects a sic bo button in the slot scene to a sic bo wrapper through the event bus, sending
 * ResourceSicBoId with each message. OnInitialize hooks state-machine transitions, reel-state
 * events and bus topics, and OnDispose removes them. Init transitions find the button, hook its
 * click, disable it and publish an init message. The button is disabled during spins, autospins
 * and free spins and enabled again when these end, unless the progressive has just finished. An
 * auto-show event stores a wait action; each close or ready event marks it skipped and
 * force-enables the button.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Core.Controllers.Infra.Events;

using EventBus;
using EventBus.Extensions;

using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

using ReelsEngine.BaseGame;

using BRITEVEX.EventBusExtensions.Events.Minigame;
using BRITEVEX.EventBusExtensions.Params;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Utils;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;

#endregion

namespace BRITEVEX.Machines.Slots.Components.SicBo
{

	public class SicBoComponent : SlotComponentBase
	{

		#region Private Fields

		/// <summary>
		/// Event id matched in HandleEvent; the event's data must be a WaitActionAndData.
		/// </summary>
		public const string AutoShowSicBoAnimations = "AutoShowSicBoAnimations";

		/// <summary>
		/// Name searched breadth-first in the root scene by InitializeComponents.
		/// </summary>
		public const string ButtonId = "btn_sicBo";

		/// <summary>
		/// The wait action from the latest auto-show event. Skip is set on it when a newer
		/// auto-show replaces it or when the sic bo closes, and then the field is cleared.
		/// </summary>
		protected WaitAction ActionSkipForAutoShowSicbo;

		protected readonly IEventBusPublisher _publisher;

		protected readonly IEventBusSubscriber _subscriber;

		/// <summary>
		/// Bus subscriptions made in OnInitialize and SubscribeAdditionalEvents; OnDispose disposes
		/// and empties them.
		/// </summary>
		protected readonly List<IDisposable> _subscriptions;

		protected readonly IReelStateProvider _reelStateProvider;

		#endregion

		#region Fields

		/// <summary>
		/// When this progressive has just finished, EnableButton leaves the button alone.
		/// </summary>
		public int ProgressiveId;

		/// <summary>
		/// Sent with every publish to "SM.SicBoWrapper" and in the init parameters.
		/// </summary>
		public int ResourceSicBoId;

		/// <summary>
		/// Set by InitializeComponents. Only TryToInitializeComponents checks it, so the init
		/// transitions initialize again even when it is already true.
		/// </summary>
		protected bool _isComponentsInitialized;

		protected ButtonNode _sicBoButton;

		#endregion

		#region Constructors

		public SicBoComponent(IReelStateProvider reelStateProvider, IEventBusPublisher publisher, IEventBusSubscriber eventBusSubscriber)
		{
			_reelStateProvider = reelStateProvider;
			_publisher = publisher;
			_subscriber = eventBusSubscriber;
			_subscriptions = new List<IDisposable>();
		}

		#endregion

		#region Protected Methods

		protected override void OnInitialize()
		{
			base.OnInitialize();
			StateMachine.InitToIdle.Triggered +=OnInitTriggered;
			// The three init paths always initialize; the bonus transitions below initialize only
			// if nothing has yet.
			StateMachine.InitToFreeSpinRecovery.Triggered +=OnInitTriggered;
			StateMachine.InitToGiftSpinRecovery.Triggered +=OnInitTriggered;
			StateMachine.BonusToBeginFreeSpin.Triggered +=TryToInitializeComponents;
			StateMachine.BonusToIdle.Triggered +=TryToInitializeComponents;
			StateMachine.FreeSpinRecovery.Exited += OnBeginFreeSpins;
			StateMachine.BeginFreeSpins.Exited += OnBeginFreeSpins;
			StateMachine.EndOfFreeSpins.ParamedExited += OnEndOfFreeSpins;
			StateMachine.BeginMakeRequest.Entering += SpinStarted;
			_reelStateProvider.StartIdle += EnableButton;
			_reelStateProvider.StopIdle += DisableButton;
			_reelStateProvider.StartAutospins += DisableButton;
			_reelStateProvider.StopAutospins += EnableButton;
			// Closing from slot activities and closing from the minigame service both end in
			// OnAutoShowOrCloseSicBoFinished.
			_subscriptions.Add(_subscriber.SubscribeSimple("SM.Machines:SlotActivities", "CloseSicBo",OnAutoShowOrCloseSicBoFinished));
			_subscriptions.Add(_subscriber.Subscribe<object>("SM.MiniGameService", "CloseSicBo", OnMinigameClosedWithoutSicBo));
			_subscriptions.Add(_subscriber.Subscribe<MiniGameEventData>("SM.MiniGameService", "OneClickMiniGameEnded", OnOneClickMiniGameEnded));
			SubscribeAdditionalEvents();
		}

		/// <summary>
		/// Virtual so subclasses can replace or extend the "ActiveSicBoWrapperExist" subscription;
		/// anything added to _subscriptions is disposed in OnDispose.
		/// </summary>
		protected virtual void SubscribeAdditionalEvents() {
			_subscriptions.Add(_subscriber.Subscribe<int>("SM.SicBoWrapper", "ActiveSicBoWrapperExist", OnActiveExist));
		}

		protected override bool HandleEvent(IEvent e)
		{
			if (SimpleEventWithId.IsSimpleEvent(e, AutoShowSicBoAnimations)) {
				// A pending wait action is skipped before being replaced, so at most one is
				// outstanding.
				if (ActionSkipForAutoShowSicbo != null) {
					ActionSkipForAutoShowSicbo.Skip = true;
				}
				// No null check here: the event data must be a WaitActionAndData, or reading
				// WaitAction throws.
				ActionSkipForAutoShowSicbo = (((SimpleEventWithId)e).Data as WaitActionAndData).WaitAction;
				_publisher.Publish("SM.SicBoWrapper", "AutoShowSicBoStart", ResourceSicBoId);
			}

			// The event still goes to the base handler after the auto-show handling.
			return base.HandleEvent(e);
		}

		/// <summary>
		/// Lets subclasses that override HandleEvent reach the base handler without this class's
		/// auto-show handling.
		/// </summary>
		protected bool HandleBaseEvent(IEvent e)
		{
			return base.HandleEvent(e);
		}

		/// <summary>
		/// Lets subclasses that override OnInitialize run the base setup without this class's
		/// subscriptions.
		/// </summary>
		protected void OnInitializeBase()
		{
			base.OnInitialize();
		}

		protected override void OnDispose() {
			// Bus subscriptions are released first, then event handlers are detached, and base
			// disposal runs last.
			_subscriptions.DisposeAll();
			_subscriptions.Clear();
			StateMachine.InitToIdle.Triggered -=OnInitTriggered;
			StateMachine.InitToFreeSpinRecovery.Triggered -=OnInitTriggered;
			StateMachine.InitToGiftSpinRecovery.Triggered -=OnInitTriggered;
			StateMachine.BonusToBeginFreeSpin.Triggered -=TryToInitializeComponents;
			StateMachine.BonusToIdle.Triggered -=TryToInitializeComponents;
			StateMachine.FreeSpinRecovery.Exited -= OnBeginFreeSpins;
			StateMachine.BeginFreeSpins.Exited -= OnBeginFreeSpins;
			StateMachine.EndOfFreeSpins.ParamedExited -= OnEndOfFreeSpins;
			StateMachine.BeginMakeRequest.Entering -= SpinStarted;
			_reelStateProvider.StartIdle -= EnableButton;
			_reelStateProvider.StopIdle -= DisableButton;
			_reelStateProvider.StartAutospins -= DisableButton;
			_reelStateProvider.StopAutospins -= EnableButton;
			base.OnDispose();
		}

		protected void OnMinigameClosedWithoutSicBo(object obj)
		{
			OnAutoShowOrCloseSicBoFinished();
		}

		protected virtual void OnAutoShowOrCloseSicBoFinished()
		{
			if (ActionSkipForAutoShowSicbo != null) {
				ActionSkipForAutoShowSicbo.Skip = true;
			}
			ActionSkipForAutoShowSicbo = null;
			ForceEnableButton();
		}

		protected virtual void OnEndOfFreeSpins(SpinResponseEx current, SpinResponseEx previous)
		{
			EnableButton();
		}

		protected virtual void OnBeginFreeSpins()
		{
			DisableButton();
		}

		protected void OnOneClickMiniGameEnded(MiniGameEventData obj)
		{
			ForceEnableButton();
		}

		protected virtual void SpinStarted()
		{
			_publisher.Publish("SM.SicBoWrapper", "HideSicBo", ResourceSicBoId);
		}

		#endregion

		#region Private Methods

		private void OnActiveExist(int id)
		{
			ForceEnableButton();
		}

		protected void OnInitTriggered(Event e)
		{
			InitializeComponents();
		}

		protected virtual void InitializeComponents()
		{
			// The button may be missing from the scene; every button method uses a
			// null-conditional call, so the rest still works without it.
			_sicBoButton=GameEnvironment.RootScene.BfSearch<ButtonNode>(ButtonId);
			if (_sicBoButton!=null) {
				_sicBoButton.Clicked += OnButtonClick;
				DisableButton();
			}
			// Publishes the init message whether or not the button was found.
			_publisher.Publish("SM.SicBoWrapper","InitSicBoResource", SicBoGameParams.Create(GameId.ToString(), ResourceSicBoId));
			_isComponentsInitialized = true;
		}

		protected void TryToInitializeComponents(Event e)
		{
			if (_isComponentsInitialized) {
				return;
			}
			InitializeComponents();
		}

		protected virtual void OnButtonClick()
		{
			_publisher.Publish("SM.SicBoWrapper", "SicBoButtonPressed", ResourceSicBoId);
		}

		protected void DisableButton()
		{
			// Button state-machine event that disables the button; "up" in ForceEnableButton
			// enables it.
			_sicBoButton?.PostStateMachineEvent("dis");
		}

		protected void EnableButton()
		{
			// Reads the current response, so a progressive that finished on the latest spin keeps
			// the button disabled.
			if (CurrentResponse.Progressive.IsProgressiveJustFinished(ProgressiveId)) {
				return;
			}
			ForceEnableButton();
		}

		protected void ForceEnableButton()
		{
			_sicBoButton?.PostStateMachineEvent("up");
		}

		#endregion

	}

}
