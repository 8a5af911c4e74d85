/*
 * Helpers for finding child nodes and driving the state machine of the nearest control node.
 * FindByControl searches breadth-first from the given node, and the container and async event
 * helpers use it, so an event reaches the shallowest ControlNode found. State lookups read the
 * duration or enter action of a named state.
 */
using System.Collections.Generic;
using Evtero.Fsm;
using Evtero.Scene.V3;

namespace Evtero.Ext
{
    public static class NodeExtensions
    {
        public static T GetFirstChild<T>(this AbstractNode node) where T : class
        {
            // A null node yields null rather than throwing.
            if (node == null)
                return null;
            var children = node.Children;
            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i] as T;
                if (child != null)
                    return child;
            }
            return null;
        }

        public static void PostStateMachineEvent(this ControlNode node, FastString eventId)
        {
            node.PostStateMachineEvent(eventId);
        }

        public static void PostStateMachineEvent(this ContainerNode node, FastString eventId)
        {
            var control = node.FindByControl();
            // When no control node exists below the container, the event is dropped silently.
            if (control != null)
                control.PostStateMachineEvent(eventId);
        }

        public static System.Threading.Tasks.Task PostStateMachineEventAsync(this AbstractNode node, FastString eventId)
        {
            var control = node.FindByControl();
            // When no control node is found, the returned task is already completed.
            return control != null ? control.PostStateMachineEventAsync(eventId) : System.Threading.Tasks.Task.CompletedTask;
        }

        public static float FindStateDuration(this ControlNode node, FastString stateId)
        {
            if (node.StateMachine == null)
                return 0f;
            var state = node.StateMachine.FindStateById<AbstractState>(stateId);
            // A missing state machine, state or enter action gives 0.
            return state != null && state.EnterAction != null ? state.EnterAction.Duration : 0f;
        }

        public static Evtero.Actions.AbstractIntervalAction GetStateMachineAction(this ControlNode node, FastString stateId)
        {
            if (node.StateMachine == null)
                return null;
            var state = node.StateMachine.FindStateById<AbstractState>(stateId);
            // Returns null when there is no state machine or no state with that id.
            return state != null ? state.EnterAction : null;
        }

        public static ControlNode FindByControl(this AbstractNode node)
        {
            var queue = new Queue<AbstractNode>();
            queue.Enqueue(node);
            // The start node is checked first, so a ControlNode passed in returns itself.
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                var control = current as ControlNode;
                if (control != null)
                    return control;
                // Breadth-first order means a control at depth 1 wins over one at depth 2, even if
                // the deeper one lies in an earlier branch.
                foreach (var child in current.Children)
                    queue.Enqueue(child);
            }
            return null;
        }
    }
}
