/*
 * Watches a slot machine for signs that it is stuck and logs analytics events with a snapshot of
 * its state. OnInitialize creates two timers and walks the whole game state machine from InitGame.
 * It attaches handlers that record the latest state and transition name, and each of those updates
 * resets the disable timer. The disable timer (30 * 1000) starts on BtnDisableEvent and stops on
 * BtnEnableEvent; when it elapses it logs MACHINE_FREEZE_MONITORING. The global timer (60 * 1000)
 * is reset on every root-scene frame pulse; when it elapses it logs MACHINE_WARNING_MONITORING.
 * OnStart and OnStop add and remove the timer, view-context and reel-engine handlers, and
 * OnDispose removes the state-machine and frame-pulse handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Core.Controllers.Infra.Events;
using Evtero.Events;
using Evtero.Ext;
using Evtero.States;
using BaseState = Evtero.States.State;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.UI;
using EventStreaming;

namespace BRITEVEX.Machines.Slots.Components.Dev
{
    public class MachineMonitorComponent : SlotComponentBase
    {
        /// <summary>
        /// Null when the given reel engine component does not implement IReelEngineEvent. In that
        /// case no slot events are received.
        /// </summary>
        protected readonly IReelEngineEvent ReelEngineComponent;

        private string _stateName;
        private string _transitionName;
        private GameTimer _disableTimer;
        private GameTimer _disableGlobalTimer;
        /// <summary>
        /// Goes up on each SlotsAccelerated and down on each SlotsStopped. It stays at -1 when
        /// there is no IReelEngineEvent, and that value is what then appears in the logged fields.
        /// </summary>
        private int _spiningSlotsCounter;

        private MachinesViewContext _gameViewContext;
        private MachinesViewContext _globalViewContext;

        private bool _isLockedMachineContext;
        private bool _isLockedGlobalContext;

        /// <summary>
        /// Each entry keeps the exact delegate instances that were attached, because removing
        /// lambdas from an event only works with the same instances. StateDispose and
        /// TransitionDispose rely on this.
        /// </summary>
        private readonly List<KeyValuePair<BaseState, Tuple<Action, Action, Action, Action>>> _stateBinding = new List<KeyValuePair<BaseState, Tuple<Action, Action, Action, Action>>>();
        private readonly List<KeyValuePair<AbstractTransition, Tuple<Action<Event>, Action, Action>>> _transitionBinding = new List<KeyValuePair<AbstractTransition, Tuple<Action<Event>, Action, Action>>>();

        private readonly BRITEVEX.Analytics.RenvatraAnalytics _analytics;

        public MachineMonitorComponent(ReelEngineComponent reelEngineComponent, BRITEVEX.Analytics.RenvatraAnalytics analytics)
        {
            _analytics = analytics;

            ReelEngineComponent = reelEngineComponent as IReelEngineEvent;
            if (ReelEngineComponent == null)
            {
                _spiningSlotsCounter = -1;
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The two timers are driven by different pulses: the root scene's frame pulse for the
            // disable timer and the game's frame pulse for the global timer. OnFramePulsate is
            // attached here, not in OnStart, and is removed only in OnDispose.
            _disableTimer = new GameTimer(30 * 1000, GameEnvironment.RootScene.GetFramePulse());
            _disableGlobalTimer = new GameTimer(60 * 1000, GameEnvironment.RootScene.Game.FramePulse);
            GameEnvironment.RootScene.GetFramePulse().FramePulsate += OnFramePulsate;

            _globalViewContext = (MachinesViewContext)GlobalViewContext;
            _gameViewContext = (MachinesViewContext)GameViewContext;

            InitStateMachine();
        }

        /// <summary>
        /// Resets the global timer on every root-scene frame, so it elapses only after that pulse
        /// has been silent for its full interval.
        /// </summary>
        private void OnFramePulsate(float obj)
        {
            _disableGlobalTimer.Reset();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Only the global timer is started here. The disable timer stays idle until a
            // BtnDisableEvent arrives.
            _disableTimer.Elapsed += OnElapsedTimer;
            _disableGlobalTimer.Elapsed += OnElapsedGlobalTimer;
            _disableGlobalTimer.Start();

            _globalViewContext.ContextLocked += GlobalViewContextOnContextLocked;
            _globalViewContext.ContextUnlocked += GlobalViewContextOnContextUnlocked;

            _gameViewContext.ContextLocked += GameViewContextOnContextLocked;
            _gameViewContext.ContextUnlocked += GameViewContextOnContextUnlocked;

            if (ReelEngineComponent != null)
            {
                ReelEngineComponent.SlotsAccelerated += OnSlotsAccelerated;
                ReelEngineComponent.SlotsStopped += OnSlotsStopped;
            }
        }

        protected override void OnStop()
        {
            _disableTimer.Elapsed -= OnElapsedTimer;
            _disableGlobalTimer.Elapsed -= OnElapsedGlobalTimer;
            _disableGlobalTimer.Stop();

            _globalViewContext.ContextLocked -= GlobalViewContextOnContextLocked;
            _globalViewContext.ContextUnlocked -= GlobalViewContextOnContextUnlocked;

            _gameViewContext.ContextLocked -= GameViewContextOnContextLocked;
            _gameViewContext.ContextUnlocked -= GameViewContextOnContextUnlocked;

            if (ReelEngineComponent != null)
            {
                ReelEngineComponent.SlotsAccelerated -= OnSlotsAccelerated;
                ReelEngineComponent.SlotsStopped -= OnSlotsStopped;
            }

            base.OnStop();
        }

        protected override bool HandleEvent(IEvent e)
        {
            // A disabled button starts the freeze countdown and an enabled button cancels it.
            // While buttons stay disabled, each state or transition change resets the countdown
            // through SetState and SetTransition.
            if (e is BtnEnableEvent)
            {
                _disableTimer.Stop();
            }
            else if (e is BtnDisableEvent)
            {
                _disableTimer.Start();
            }

            return base.HandleEvent(e);
        }

        protected override void OnDispose()
        {
            StateDispose(_stateBinding);
            TransitionDispose(_transitionBinding);

            GameEnvironment.RootScene.GetFramePulse().FramePulsate -= OnFramePulsate;
            _disableTimer.Stop();
            _disableGlobalTimer.Stop();
            base.OnDispose();
        }

        /// <summary>
        /// Logs a freeze report with the current snapshot and then stops the timer.
        /// </summary>
        private void OnElapsedTimer()
        {
            EventStreamEvent eventStreamInfo = new EventStreamEvent("MACHINE_FREEZE_MONITORING");
            eventStreamInfo.Fields = CreateEventStreamFields();
            _analytics.LogEvent(eventStreamInfo);

            if (_disableTimer != null)
            {
                _disableTimer.Stop();
            }
        }

        private void OnElapsedGlobalTimer()
        {
            EventStreamEvent eventStreamInfo = new EventStreamEvent("MACHINE_WARNING_MONITORING");
            eventStreamInfo.Fields = CreateEventStreamFields();
            _analytics.LogEvent(eventStreamInfo);

            if (_disableGlobalTimer != null)
            {
                _disableGlobalTimer.Stop();
            }
        }

        /// <summary>
        /// Builds the analytics fields. The state and transition names are null until the first
        /// state-machine event has been seen.
        /// </summary>
        private KeyValuePair<string, string>[] CreateEventStreamFields()
        {
            KeyValuePair<string, string>[] result = new KeyValuePair<string, string>[]
            {
                new KeyValuePair<string, string>("machine_id", GameId.ToString()),
                new KeyValuePair<string, string>("machine_load_time", GameEnvironment.RootScene.Game.TotalTime.TotalMilliseconds.ToString()),
                new KeyValuePair<string, string>("machine_state", _stateName),
                new KeyValuePair<string, string>("machine_Transition", _transitionName),
                new KeyValuePair<string, string>("machine_spining_slots_counter", _spiningSlotsCounter.ToString()),
                new KeyValuePair<string, string>("machine_is_locked_machin_context", _isLockedMachineContext.ToString()),
                new KeyValuePair<string, string>("machine_is_locked_global_context", _isLockedGlobalContext.ToString())
            };

            return result;
        }

        /// <summary>
        /// Each state notification also resets the disable timer, so any state-machine activity
        /// delays a freeze report.
        /// </summary>
        private void SetState(string name)
        {
            _stateName = name;
            _disableTimer.Reset();
        }

        private void SetTransition(string name)
        {
            _transitionName = name;
            _disableTimer.Reset();
        }

        /// <summary>
        /// Walks every state reachable from InitGame. A state enters the pending set only if it has
        /// not been visited yet, so each state, and each transition leaving it, gets listeners
        /// exactly once. A transition target that is not a BaseState makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void InitStateMachine()
        {
            HashSet<BaseState> states = new HashSet<BaseState> {GameEnvironment.GameStateMachine.InitGame};
            List<BaseState> visisted = new List<BaseState>();
            string info = string.Empty;
            while (states.Count > 0)
            {
                BaseState state = states.First();

                SetStateListening(state);
                visisted.Add(state);

                foreach (AbstractTransition atransition in state.Transitions)
                {
                    SetTransitionListening(atransition);

                    AbstractState targetState = atransition.TargetState;
                    info += $"({state.Id})-->({targetState.Id}):{atransition}\n";
                    if (!visisted.Contains(targetState))
                    {
                        states.Add((BaseState) targetState);
                    }
                }

                states.Remove(state);
            }
        }

        /// <summary>
        /// Logged transition names take the form "&lt;TransitionTypeName&gt;_Triggered",
        /// "_Finished" or "_Interrupted". Transitions of the same type therefore share a name.
        /// </summary>
        private void SetTransitionListening(AbstractTransition transition)
        {
            KeyValuePair<AbstractTransition, Tuple<Action<Event>, Action, Action>> pair = new KeyValuePair<AbstractTransition, Tuple<Action<Event>, Action, Action>>(
                transition,
                Tuple.Create<Action<Event>, Action, Action>(
                    e => SetTransition(transition.GetType().Name + "_Triggered"),
                    () => SetTransition(transition.GetType().Name + "_Finished"),
                    () => SetTransition(transition.GetType().Name + "_Interrupted")
                )
            );

            transition.Triggered += pair.Value.Item1;
            transition.Finished += pair.Value.Item2;
            transition.Interrupted += pair.Value.Item3;
            _transitionBinding.Add(pair);
        }

        /// <summary>
        /// Logged state names take the form "&lt;Id&gt;_Entering", "_Entered", "_Exited" or
        /// "_Finished". For example, a state with Id "Spin" is recorded as "Spin_Entered" when it
        /// is entered.
        /// </summary>
        private void SetStateListening(BaseState state)
        {
            KeyValuePair<BaseState, Tuple<Action, Action, Action, Action>> pair = new KeyValuePair<BaseState, Tuple<Action, Action, Action, Action>>(
                state,
                Tuple.Create<Action, Action, Action, Action>(
                    () => SetState(state.Id + "_Entering"),
                    () => SetState(state.Id + "_Entered"),
                    () => SetState(state.Id + "_Exited"),
                    () => SetState(state.Id + "_Finished")
                )
            );

            state.Entering += pair.Value.Item1;
            state.Entered += pair.Value.Item2;
            state.Exited += pair.Value.Item3;
            state.Finished += pair.Value.Item4;
            _stateBinding.Add(pair);
        }

        private void OnSlotsAccelerated(MultiEngine.EngineInfo engineInfo)
        {
            _spiningSlotsCounter++;
        }

        private void OnSlotsStopped(MultiEngine.EngineInfo engineInfo)
        {
            _spiningSlotsCounter--;
        }

        /// <summary>
        /// Removes the transition handlers stored by SetTransitionListening, using the same
        /// delegate instances.
        /// </summary>
        private static void TransitionDispose(List<KeyValuePair<AbstractTransition, Tuple<Action<Event>, Action, Action>>> transitionBinding)
        {
            foreach (KeyValuePair<AbstractTransition, Tuple<Action<Event>, Action, Action>> pair in transitionBinding)
            {
                pair.Key.Triggered -= pair.Value.Item1;
                pair.Key.Finished -= pair.Value.Item2;
                pair.Key.Interrupted -= pair.Value.Item3;
            }
        }

        /// <summary>
        /// Removes the four state handlers stored by SetStateListening.
        /// </summary>
        private static void StateDispose(List<KeyValuePair<BaseState, Tuple<Action, Action, Action, Action>>> stateBinding)
        {
            foreach (KeyValuePair<BaseState, Tuple<Action, Action, Action, Action>> pair in stateBinding)
            {
                pair.Key.Entering -= pair.Value.Item1;
                pair.Key.Entered -= pair.Value.Item2;
                pair.Key.Exited -= pair.Value.Item3;
                pair.Key.Finished -= pair.Value.Item4;
            }
        }

        /// <summary>
        /// These four handlers only keep the two lock flags up to date for the logged snapshot.
        /// </summary>
        private void GameViewContextOnContextLocked()
        {
            _isLockedMachineContext = true;
        }

        private void GameViewContextOnContextUnlocked()
        {
            _isLockedMachineContext = false;
        }

        private void GlobalViewContextOnContextUnlocked()
        {
            _isLockedGlobalContext = false;
        }

        private void GlobalViewContextOnContextLocked()
        {
            _isLockedGlobalContext = true;
        }
    }
}
