/*
 * Lets composite handling run either at Stop or later on a custom event. At Stop, the condition
 * source chooses between handling now and resuming the state machine. A later matching event then
 * triggers deferred handling and re-enables panels. Per-spin flags reset when BeginMakeRequest is
 * entered, and Stop's exit also enables panels.
 */
using Core.Controllers.Infra.Events;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Logging;
using BRITEVEX.Machines.Networking.Model;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    internal class PostponedCompositeEventHandlerComponent : EndSpinCompositeEventHandlerComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PostponedCompositeEventHandlerComponent");

        protected readonly PostponedConditionComponent ConditionSource;
        /// <summary>
        /// Set after a deferred handling; only used to log a repeated attempt within the same spin.
        /// </summary>
        private bool _customEventHandled;
        /// <summary>
        /// Once set, CanResumeStateMachine returns false for the rest of the spin.
        /// </summary>
        private bool _stateMachineResumedAlready;

        public PostponedCompositeEventHandlerComponent(ComponentFactory componentContext, MachinesEventAggregator eventAggregator, Game game, PostponedConditionComponent conditionSource) : base(componentContext, eventAggregator, game)
        {
            ConditionSource = conditionSource;
            _stateMachineResumedAlready = false;
        }

        protected override void OnInitialize()
        {
            SubscribeToEvents();
            RegisterCompositeHandlers();

            // Called after handlers are registered, so resumption happens with the composite fully
            // set up.
            ResumeStateMachine();
        }

        private void OnMakeRequest()
        {
            _stateMachineResumedAlready = false;
            _customEventHandled = false;
        }

        protected virtual void SubscribeToEvents()
        {
            // Attaches and detaches on Stop.ParamedEntered; subclasses can override to use another
            // state.
            Subscribe((s, a) => s.Stop.ParamedEntered += a, (s, a) => s.Stop.ParamedEntered -= a);
        }

        protected override void OnStart()
        {
            _subscribe(StateMachine, StateMachineEventHandle);
            StateMachine.Stop.Exited += EnablePanels;
            StateMachine.BeginMakeRequest.Entering += OnMakeRequest;
        }

        protected override void OnStop()
        {
            _unsubscribe(StateMachine, StateMachineEventHandle);
            StateMachine.Stop.Exited -= EnablePanels;
            StateMachine.BeginMakeRequest.Entering -= OnMakeRequest;
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (ConditionSource.ShouldHandleCustomEvent(e))
            {
                // A second matching event in one spin is logged at debug level but is still
                // handled.
                if (_customEventHandled)
                {
                    Log.Debug(LogCategory.Machine, "An attempt to show postponed popup twice");
                }

                // Uses the MakeRequest responses, since this path is not called with responses
                // from the state machine.
                PostponedEventHandle(GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse, GameEnvironment.GameStateMachine.MakeRequest.PreviousResponse);

                _customEventHandled = true;
            }

            return base.HandleEvent(e);
        }

        protected virtual void StateMachineEventHandle(SpinResponseEx current, SpinResponseEx previous)
        {
            if (ConditionSource.ShouldHandleStateMachineEvent(current, previous))
            {
                Handle(current, previous);
            }
            else
            {
                // Declined at Stop: the state machine resumes, and handling is left to a later
                // custom event.
                ResumeStateMachineIfNeeded();

                _stateMachineResumedAlready = true;
            }
        }

        protected virtual async void PostponedEventHandle(SpinResponseEx current, SpinResponseEx previous)
        {
            Handle(current, previous);   
            
            // Panels are enabled through the game's marshal call after the deferred handling.
            _game.MarshalAsync(EnablePanels);
        }

        protected override bool CanResumeStateMachine()
        {
            return !_stateMachineResumedAlready;
        }
    }
}
