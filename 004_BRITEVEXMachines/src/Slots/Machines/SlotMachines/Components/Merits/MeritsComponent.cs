/*
 * Drives the merits button of a slot. Once the game reaches an initial or post-bonus state, it
 * finds the merits button and holder in the scene, hides the button and publishes InitMerits on
 * the event bus. The button is shown when the bus reports active merits, disabled during free
 * spins and re-enabled after them. Each new spin request publishes HideMerits. Clicks are relayed
 * through the bus, and holder position changes through the scene state machines.
 */
using System;
using System.Collections.Generic;
using EventBus;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.EventBusExtensions.Params.Merits;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using XLog;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.Merits
{
    public class MeritsComponent : SlotComponentBase
    {
        /// <summary>
        /// Node names looked up breadth-first from the root scene when the components are
        /// initialized.
        /// </summary>
        protected const string MeritsButtonId = "btn_merit";
        protected const string MeritsHolderId = "merits";

        /// <summary>
        /// Both are set from InitData. MeritsResourceId is sent with HideMerits and InitMerits;
        /// PublishMeritsData is sent only with InitMerits.
        /// </summary>
        public int MeritsResourceId;
        public bool PublishMeritsData;

        protected readonly IEventBusPublisher Publisher;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly List<IDisposable> _subscriptions;
        protected ButtonNode MeritsButton;
        private MultilineBitmapTextNode _meritsButtonCounter;
        private bool _isComponentsInitialized;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MeritsComponent));
        private ControlNode _meritsHolder;

        public MeritsComponent(IEventBusPublisher publisher, IEventBusSubscriber eventBusSubscriber)
        {
            Publisher = publisher;
            _eventBusSubscriber = eventBusSubscriber;
            _subscriptions = new List<IDisposable>();
        }

        public override void InitData(Dictionary<string, object> data)
        {
            if (data.ContainsKey("MeritsResourceId"))
            {
                // If the key is missing, the error is only logged and the id keeps its current
                // value, which is 0 by default.
                MeritsResourceId = Convert.ToInt32(data["MeritsResourceId"]);
            }
            else
            {
                Log.Error("MeritsComponent. MeritsResourceId must be configured!");
            }

            if (data.ContainsKey("PublishMeritsData"))
            {
                PublishMeritsData = Convert.ToBoolean(data["PublishMeritsData"]);
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Direct entry transitions always initialize. The bonus and scatter transitions go
            // through TryToInitializeComponents and initialize only once.
            StateMachine.InitToIdle.Triggered += OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered += OnInitTriggered;
            StateMachine.InitToGiftSpinRecovery.Triggered += OnInitTriggered;
            StateMachine.BonusToBeginFreeSpin.Triggered += TryToInitializeComponents;
            StateMachine.BonusToIdle.Triggered += TryToInitializeComponents;
            StateMachine.InitToScatter.Triggered += TryToInitializeComponents;
            StateMachine.FreeSpinRecovery.Exited += OnBeginFreeSpins;
            StateMachine.BeginFreeSpins.Exited += OnBeginFreeSpins;
            StateMachine.EndOfFreeSpins.ParamedExited += OnEndOfFreeSpins;
            StateMachine.BeginMakeRequest.Entering += SpinStarted;

            // Bus subscriptions are collected here so OnDispose can dispose them together.
            _subscriptions.Add(
                _eventBusSubscriber.Subscribe<int>("BRITEVEX.Merits", "ActiveMeritsExist", UpdateMeritsButton));
        }

        protected override void OnDispose()
        {
            // Bus subscriptions are disposed before the state machine handlers are detached, and
            // the base cleanup runs last.
            _subscriptions.DisposeAll();
            _subscriptions.Clear();

            StateMachine.InitToIdle.Triggered -= OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered -= OnInitTriggered;
            StateMachine.InitToGiftSpinRecovery.Triggered -= OnInitTriggered;
            StateMachine.BonusToBeginFreeSpin.Triggered -= TryToInitializeComponents;
            StateMachine.BonusToIdle.Triggered -= TryToInitializeComponents;
            StateMachine.InitToScatter.Triggered -= TryToInitializeComponents;
            StateMachine.FreeSpinRecovery.Exited -= OnBeginFreeSpins;
            StateMachine.BeginFreeSpins.Exited -= OnBeginFreeSpins;
            StateMachine.EndOfFreeSpins.ParamedExited -= OnEndOfFreeSpins;
            StateMachine.BeginMakeRequest.Entering -= SpinStarted;

            base.OnDispose();
        }
        protected override bool HandleEvent(IEvent e)
        {
            IntEventData intEventData;
            if (SimpleEventWithId.TryGetSimpleEventData(e, SimpleEvents.ChangeMeritsPosition, out intEventData))
            {
                // For example, a value of 2 posts merits_position_2 to the holder. Nothing happens
                // until the holder has been found, and the event still reaches the base handler.
                var postfix = $"merits_position_{intEventData.Value}";
                _meritsHolder?.PostStateMachineEvent(postfix);
            }
            
            return base.HandleEvent(e);
        }

        protected virtual void OnEndOfFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            EnableButton();
        }

        protected virtual void OnBeginFreeSpins()
        {
            DisableButton();
        }

        /// <summary>
        /// Runs as BeginMakeRequest is entered, hiding merits for this resource on every spin.
        /// </summary>
        protected virtual void SpinStarted()
        {
            Publisher.Publish("BRITEVEX.Merits", "HideMerits", MeritsResourceId);
        }

        protected virtual void UpdateMeritsButton(int meritsAmount)
        {
            // A count of zero or less leaves the button as it is; this method only ever shows it.
            if (meritsAmount > 0 && MeritsButton != null)
            {
                _meritsButtonCounter?.ChangeText(meritsAmount.ToString());
                MeritsButton.Visible = true;
            }
        }

        protected void OnInitTriggered(Event e)
        {
            InitializeComponents();
        }

        /// <summary>
        /// Searches the live scene on each call. A missing button skips the counter, the click hook
        /// and the hiding, but InitMerits is still published.
        /// </summary>
        private void InitializeComponents()
        {
            _meritsHolder = GameEnvironment.RootScene.BfSearch<ControlNode>(MeritsHolderId);
            
            MeritsButton = GameEnvironment.RootScene.BfSearch<ButtonNode>(MeritsButtonId);
            if (MeritsButton != null)
            {
                _meritsButtonCounter = MeritsButton.BfSearch<MultilineBitmapTextNode>("txt");
                MeritsButton.Clicked += OnShowButtonClick;
                MeritsButton.Visible = false;
            }

            var meritsDataDto = new MeritsDataDto(GameId, MeritsResourceId, PublishMeritsData);
            Publisher.Publish("BRITEVEX.Merits", "InitMerits", meritsDataDto);

            _isComponentsInitialized = true;
        }

        /// <summary>
        /// Guards the bonus and scatter paths so the click handler is not hooked again after an
        /// earlier initialization.
        /// </summary>
        private void TryToInitializeComponents(Event e)
        {
            if (_isComponentsInitialized)
            {
                return;
            }
            InitializeComponents();
        }

        private void OnShowButtonClick()
        {
            Publisher.Publish("BRITEVEX.Merits", "MeritsButtonPressed", 0);
        }

        protected void DisableButton()
        {
            // Posts the scene states dis and up. Both calls do nothing until InitializeComponents
            // has found the button.
            MeritsButton?.PostStateMachineEvent("dis");
        }

        protected void EnableButton()
        {
            MeritsButton?.PostStateMachineEvent("up");
        }
    }
}
