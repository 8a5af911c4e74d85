using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Events;
using Evtero.Fsm;

namespace Evtero.Scene.V3
{
    /// <summary>A container driven by a state machine (the art's animations and states), running while the node is initialized.</summary>
    public class ControlNode : ContainerNode
    {
        public ControlNode(Game game) : base(game)
        {
        }

        public ControlNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public new StateMachine StateMachine { get; set; }

        /// <summary>
        /// An older-generation scene object taken as a control node: the control node it hosts (a V3 node handed to older
        /// code as its NodeSceneObject comes back as itself), else null (an older scene object is no control node).
        /// </summary>
        public static implicit operator ControlNode(SceneObject sceneObject)
        {
            var host = sceneObject as NodeSceneObject;
            return host != null ? host.Node as ControlNode : null;
        }

        /// <summary>Sends the named event to the node's state machine (a node without one ignores it).</summary>
        public void PostStateMachineEvent(FastString eventId)
        {
            if (StateMachine != null)
                StateMachine.SendEvent(new ParamEvent<FastString>(eventId));
        }

        /// <summary>Moves the node to the state of that id (the event of the same id leads there).</summary>
        public void ToState(FastString stateId)
        {
            PostStateMachineEvent(stateId);
        }

        /// <summary>
        /// Moves the node to the state of that id, only while the node stands in the state fromStateId
        /// (any state when fromStateId is null).
        /// </summary>
        public void ToState(FastString stateId, FastString fromStateId)
        {
            if (fromStateId != null && StateMachine != null)
            {
                var from = StateMachine.FindStateById<AbstractState>(fromStateId);
                if (from == null || !from.IsActive)
                    return;
            }
            PostStateMachineEvent(stateId);
        }

        /// <summary>
        /// Sends the event and completes when the state it names has been entered (its enter action run); at once when
        /// no state has that id; cancelled with the token.
        /// </summary>
        public Task PostStateMachineEventAsync(FastString eventId, CancellationToken token = default(CancellationToken))
        {
            var state = StateMachine != null ? StateMachine.FindStateById<AbstractState>(eventId) : null;
            if (state == null)
            {
                PostStateMachineEvent(eventId);
                return Task.CompletedTask;
            }
            var completion = new TaskCompletionSource<bool>();
            Action entered = null;
            entered = () =>
            {
                state.Entered -= entered;
                completion.TrySetResult(true);
            };
            state.Entered += entered;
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
            if (StateMachine != null)
                StateMachine.Stop();
            base.OnDeinitialize();
        }
    }
}
