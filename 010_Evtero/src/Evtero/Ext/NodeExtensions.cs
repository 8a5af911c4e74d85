using System.Collections.Generic;
using Evtero.Events;
using Evtero.Fsm;
using Evtero.Scene.V3;

namespace Evtero.Ext
{
    public static class NodeExtensions
    {
        /// <summary>The node's first direct child of type T (a container's own GetFirstChild), null when it has none.</summary>
        public static T GetFirstChild<T>(this AbstractNode node) where T : class
        {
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

        /// <summary>Sends the named event to the node's state machine (the node's own PostStateMachineEvent, by static call).</summary>
        public static void PostStateMachineEvent(this ControlNode node, FastString eventId)
        {
            node.PostStateMachineEvent(eventId);
        }

        /// <summary>Sends the named event to the state machine of the container's art (its nearest control node; none: ignored).</summary>
        public static void PostStateMachineEvent(this ContainerNode node, FastString eventId)
        {
            var control = node.FindByControl();
            if (control != null)
                control.PostStateMachineEvent(eventId);
        }

        /// <summary>
        /// Sends the named event to the state machine of the node's art (its nearest control node) and completes when
        /// that control has entered the state; at once when the node holds no control.
        /// </summary>
        public static System.Threading.Tasks.Task PostStateMachineEventAsync(this AbstractNode node, FastString eventId)
        {
            var control = node.FindByControl();
            return control != null ? control.PostStateMachineEventAsync(eventId) : System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>How long entering the node's state runs (its enter action's duration), 0 for no such state.</summary>
        public static float FindStateDuration(this ControlNode node, FastString stateId)
        {
            if (node.StateMachine == null)
                return 0f;
            var state = node.StateMachine.FindStateById<AbstractState>(stateId);
            return state != null && state.EnterAction != null ? state.EnterAction.Duration : 0f;
        }

        /// <summary>The enter action of the node's state with that id, null for no such state (SceneObjectExtensions' node form).</summary>
        public static Evtero.Actions.AbstractIntervalAction GetStateMachineAction(this ControlNode node, FastString stateId)
        {
            if (node.StateMachine == null)
                return null;
            var state = node.StateMachine.FindStateById<AbstractState>(stateId);
            return state != null ? state.EnterAction : null;
        }

        /// <summary>The node itself when it is a control node, else the nearest control node under it (breadth first).</summary>
        public static ControlNode FindByControl(this AbstractNode node)
        {
            var queue = new Queue<AbstractNode>();
            queue.Enqueue(node);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                var control = current as ControlNode;
                if (control != null)
                    return control;
                foreach (var child in current.Children)
                    queue.Enqueue(child);
            }
            return null;
        }
    }
}
