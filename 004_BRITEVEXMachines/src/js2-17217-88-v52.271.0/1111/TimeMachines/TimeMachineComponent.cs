/*
 * Connects a slot's time machine widgets to the "SM.TimeMachine" service over the event bus. Early
 * initialization asks the service to set up the machine. Later, a SlotStateInitEvent makes the
 * component find its button, timer text and battery bar in the root scene, then subscribe to the
 * service's state, timer, reward, close and error topics. Opening publishes ShowTimeMachine and
 * disables the button, which is enabled again when TimeMachineClosed arrives. Scene nodes may be
 * absent, so every UI update first checks that its node exists and is initialized.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using EventBus.Extensions;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Machines.EventBus;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.EarlyInitialization;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using BRITEVEX.TextResources;
using SM.TimeMachine.Api;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.TimeMachine {
    
    public class TimeMachineComponent : SlotComponentBase, ITimeMachineSlotComponent, IEarlyInitialization {
        
        private static readonly Logger Log = LogManager.Default.GetLogger("TimeMachineComponent");
        
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IBalanceProvider _balanceProvider;
        
        private readonly global::EventBus.IEventBusService _eventBusService;

        /// <summary>
        /// The three node ids are read only when InitializeComponents runs.
        /// </summary>
        public string TimeMachineButtonId = "btn_time_to_travel";
        public string TimeMachineTimerId = "timer";
        public string TimeMachineBatteryId = "progress_bar_battery";
        /// <summary>
        /// Shows the hours, minutes and seconds of a TimeSpan, so 1 h 2 min 3 s appears as
        /// "01:02:03". Whole days are not shown: 1 day 2 h appears as "02:00:00".
        /// </summary>
        public string TimerFormat = @"hh\:mm\:ss";

        private ButtonNode _timeMachineButton;
        private BitmapTextNode _timeMachineTimerNode;
        /// <summary>
        /// Sent in every TimeMachineInputModel as the module resource id.
        /// </summary>
        public int ModuleResourceId;
        private ProgressBarNode _timeMachineBattery;
        
        private readonly IList<IDisposable> _subscriptions = new List<IDisposable>();

        
        public TimeMachineComponent(
            UIFactory uiFactory, IOverlayFactory overlayFactory, IBalanceProvider balanceProvider,
            global::EventBus.IEventBusService eventBusService) {
            
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _balanceProvider = balanceProvider;
            _eventBusService = eventBusService;
        }
        
        async Task IEarlyInitialization.Initialize(int machineId, CancellationToken token) {
            // Uses the machineId handed to early initialization rather than GameId, together with
            // TriggerType.Reel. It awaits the service's reply on the Initialized topic, and the
            // token is passed to the request.
            await _eventBusService.RequestWithResult<TimeMachineInputModel, TimeMachineModel>(
                "SM.TimeMachine",
                "InitTimeMachine",
                "Initialized",
                new TimeMachineInputModel(machineId, ModuleResourceId, TriggerType.Reel),
                TimeMachineModel.Empty,
                token);
        }
        
        protected override bool HandleEvent(IEvent e) {
            // The two checks are independent. The event is always passed on to base.HandleEvent,
            // and its result is returned.
            if (SimpleEventWithId.IsSimpleEvent(e, TimeMachineConstants.OpenTimeMachine)) {
                var data = SimpleEventWithId.GetData<EventData<TriggerType>>(e);
                // A missing payload opens the time machine as if the button had been pressed.
                var value = data?.Value ?? TriggerType.Button;
                OpenTimeMachine(value);
            }
            if (e is SlotStateInitEvent) {
                InitializeComponents();
            }
            return base.HandleEvent(e);
        }

        protected override void OnDispose() {
            _subscriptions.DisposeAll();
            Log.Info("TimeMachineComponent disposed");
            base.OnDispose();
        }

        private void UpdateTimerControl(TimeSpan time) {
            if (IsInitialized(_timeMachineTimerNode)) {
                _timeMachineTimerNode.ChangeText(time.ToString(TimerFormat));
            }
        }

        private void InitializeComponents() {
            // Each lookup result goes through IsInitialized before use, so a scene without one of
            // these nodes just skips that part of the UI.
            _timeMachineButton = GameEnvironment.RootScene.BfSearch<ButtonNode>(TimeMachineButtonId);
            _timeMachineTimerNode = GameEnvironment.RootScene.BfSearch<BitmapTextNode>(TimeMachineTimerId);
            _timeMachineBattery = GameEnvironment.RootScene.BfSearch<ProgressBarNode>(TimeMachineBatteryId);
            if (IsInitialized(_timeMachineButton)) {
                _timeMachineButton.Clicked += OnShowButtonClick;
            }

            // Every subscription is kept in _subscriptions so OnDispose can release them together;
            // each call of this method adds six more.
            _subscriptions.Add(_eventBusService.Subscribe<TimeMachineModel>(
                    "SM.TimeMachine",
                    "PublishState",
                    UpdateTimeMachineState)
            );
            _subscriptions.Add(_eventBusService.Subscribe<TimeMachineModel>(
                    "SM.TimeMachine",
                    "TimeMachineClosed",
                    OnClosedTimeMachine)
            );
            _subscriptions.Add(_eventBusService.Subscribe<TimeSpan>(
                    "SM.TimeMachine",
                    "TimerTick",
                    OnTimerTick)
            );
            _subscriptions.Add(_eventBusService.Subscribe<TimeMachineRewardModel>(
                    "SM.TimeMachine",
                    "Rewarded",
                    OnTimeTravelRewarded)
            );
            _subscriptions.Add(_eventBusService.Subscribe<TimeMachineModel>(
                    "SM.TimeMachine",
                    "TimerElapsed",
                    OnTimeElapsed)
            );
            // ServiceUnavailable carries no payload and only shows the error popup.
            _subscriptions.Add(_eventBusService.SubscribeSimple("SM.TimeMachine",
                "ServiceUnavailable",
                ShowErrorPopup));
            
            Log.Info("InitializeComponents executed.");
        }

        private void OnTimeElapsed(TimeMachineModel model) {
            UpdateTimeMachineState(model);
        }
        
        /// <summary>
        /// Invokes Time Machine service and retrieves the current state of the Time Machine
        /// with the call method.
        /// </summary>
        /// <returns>Returns the response DTO which contains the initialized time machine model</returns>
        public Task<TimeMachineModel> GetTimeMachineState() {
            // The reply is awaited on PublishState, the same topic InitializeComponents routes to
            // UpdateTimeMachineState, and the request is tied to StopToken.
            return _eventBusService.RequestWithResult<int, TimeMachineModel>(
                "SM.TimeMachine",
                "GetState",
                "PublishState",
                GameId,
                TimeMachineModel.Empty,
                StopToken);
        }

        /// <summary>
        /// Invoked after payment failure(stops time machine spin delay)
        /// </summary>
        /// <param name="paymentInfo">Info about delayed payment</param>
        public void CancelPayment(TimeMachinePaymentInfo paymentInfo) {
            // Published without awaiting any reply.
            _eventBusService.Publish(
                "SM.TimeMachine",
                "TimeMachineCancelPayment",
                paymentInfo);
        }

        private void OnTimeTravelRewarded(TimeMachineRewardModel model) {
            var amount = model.RewardValue;
            
            // A zero or negative reward changes nothing and shows no popup. With a real balance of
            // 1000 and a reward of 250, the real balance is set silently to 1250 and DecreaseDelta
            // is called with 250. The rewarded popup is then dispatched with the amount and a
            // WaitAction.
            if (amount > 0) {
                var balance = _balanceProvider.Balance;
                balance.SetRealBalanceSilent(balance.RealBalance + amount, amount);
                balance.DecreaseDelta(amount);
                
                var info = new TimeMachineRewardedPopupInfo(amount);
                GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(TimeMachineConstants.ShowRewardedPopupEventId, new WaitActionAndData(info, new global::ReelsEngine.BaseGame.WaitAction())));
            }
        }

        private void OnTimerTick(TimeSpan time) {
            UpdateTimerControl(time);
        }

        private void UpdateTimeMachineState(TimeMachineModel model) {
            UpdateTimer(model);
            UpdateBattery(model);
        }

        private void UpdateBattery(TimeMachineModel model) {
            if (IsInitialized(_timeMachineBattery)) {
                // Battery progress and size are doubles on the model and are narrowed to float for
                // the bar, with 0 passed as the first argument.
                _timeMachineBattery.Numeric.SetValues(0, (float)model.BatteryProgress, (float)model.BatterySize);
            }
        }

        private void UpdateTimer(TimeMachineModel model) {
            UpdateTimerControl(model.TimerCurrent);
        }

        private static bool IsInitialized(AbstractNode node) {
            return node != null && node.IsInitialized;
        }

        private void OnClosedTimeMachine(TimeMachineModel model) {
            // Refreshes the timer and battery from the closing state, then re-enables the button
            // that OpenTimeMachine disabled.
            UpdateTimeMachineState(model);
            
            if (IsInitialized(_timeMachineButton)) {
                _timeMachineButton.Disabled = false;
            }
        }

        private void OnShowButtonClick() {
            OpenTimeMachine(TriggerType.Button);
        }

        public void OpenTimeMachine(TriggerType triggerType) {
            // The button stays disabled until a TimeMachineClosed message arrives, and this method
            // does not wait for any reply.
            if (IsInitialized(_timeMachineButton)) {
                _timeMachineButton.Disabled = true;
            }
            
            _eventBusService.Publish("SM.TimeMachine",
                "ShowTimeMachine",
                new TimeMachineInputModel(GameId, ModuleResourceId, triggerType));
        }

        public Task<TimeMachineModel> OpenTimeMachineWithResult(TriggerType triggerType) {
            if (IsInitialized(_timeMachineButton)) {
                _timeMachineButton.Disabled = true;
            }
            
            // Disables the button the same way OpenTimeMachine does, but the returned task
            // completes with the service's reply on TimeMachineOpening, tied to StopToken.
            return _eventBusService.RequestWithResult<TimeMachineInputModel, TimeMachineModel>(
                "SM.TimeMachine",
                "ShowTimeMachine",
                "TimeMachineOpening",
                new TimeMachineInputModel(GameId, ModuleResourceId, triggerType),
                TimeMachineModel.Empty, 
                StopToken);
        }

        // We move it here because OpenArenaEvent must be handled at Controller and its binders and for this purpose
        // we dispatch it from a component
        private async void ShowErrorPopup() {
            // The method is async void, so the caller does not wait for it. The OpenArenaEvent is
            // dispatched only after the popup's task finishes.
            await this.CreateAndShowPopup(_overlayFactory, () =>
            {
                return _uiFactory.CreateAndInitialize<SmallGenericPopup>()
                    .WithOneButton(AppResources.Popups_btnName_Ok)
                    .WithOneLineTitle(AppResources.Popups_title_OopsWithDots, AppResources.SomethingWentWrong);
            });
            
            DispatchBubblingEvent(OpenArenaEvent.Default);
        }
    }
}
