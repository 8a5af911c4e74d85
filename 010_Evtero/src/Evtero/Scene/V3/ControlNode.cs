/*
 * A container that drives an optional StateMachine. It starts the machine when initialized, stops
 * it when deinitialized, and turns state changes into events that carry a FastString id. When that
 * id also names a state, the async variant completes its task once the state is entered.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Events;
using Evtero.Fsm;

namespace Evtero.Scene.V3
{
    public class ControlNode : ContainerNode
    {
        public ControlNode(Game game) : base(game)
        {
        }

        public ControlNode(Game game, int capacity) : base(game, capacity)
        {
        }

        /// <summary>
        /// Hides the base lookup-based StateMachine with a machine assigned directly.
        /// </summary>
        public new StateMachine StateMachine { get; set; }

        /// <summary>
        /// Returns null for any scene object that does not host a ControlNode.
        /// </summary>
        public static implicit operator ControlNode(SceneObject sceneObject)
        {
            var host = sceneObject as NodeSceneObject;
            return host != null ? host.Node as ControlNode : null;
        }

        public void PostStateMachineEvent(FastString eventId)
        {
            if (StateMachine != null)
                StateMachine.SendEvent(new ParamEvent<FastString>(eventId));
        }

        public void ToState(FastString stateId)
        {
            PostStateMachineEvent(stateId);
        }

        public void ToState(FastString stateId, FastString fromStateId)
        {
            // When a from-state is given, the event is sent only while that state exists and is
            // active.
            if (fromStateId != null && StateMachine != null)
            {
                var from = StateMachine.FindStateById<AbstractState>(fromStateId);
                if (from == null || !from.IsActive)
                    return;
            }
            PostStateMachineEvent(stateId);
        }

        public Task PostStateMachineEventAsync(FastString eventId, CancellationToken token = default(CancellationToken))
        {
            // The event id is also used as a state id; when no state has that id, the event is
            // sent and a completed task is returned.
            var state = StateMachine != null ? StateMachine.FindStateById<AbstractState>(eventId) : null;
            if (state == null)
            {
                PostStateMachineEvent(eventId);
                return Task.CompletedTask;
            }
            var completion = new TaskCompletionSource<bool>();
            Action entered = null;
            // The handler unsubscribes itself on the first entry, so the task completes once.
            entered = () =>
            {
                state.Entered -= entered;
                completion.TrySetResult(true);
            };
            // Subscribes before posting, so an entry caused during PostStateMachineEvent is still
            // seen.
            state.Entered += entered;
            // Cancelling detaches the handler and moves the task to the canceled state.
            if (token.CanBeCanceled)
                token.Register(() =>
                {
                    state.Entered -= entered;
                    completion.TrySetCanceled(token);
                });
            PostStateMachineEvent(eventId);
            return completion.Task;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if (StateMachine != null)
                StateMachine.Start();
        }

        protected override void OnDeinitialize()
        {
            // Stops the machine before base deinitialization reaches the children.
            if (StateMachine != null)
                StateMachine.Stop();
            base.OnDeinitialize();
        }
    }
}
