using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Components;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;

namespace Evtero.Ext
{
    /// <summary>State machine shortcuts of the older scene objects: an event's id names the state it leads to.</summary>
    public static class SceneObjectExtensions
    {
        /// <summary>The object's frame pulse (as the newer nodes' GetFramePulse gives theirs).</summary>
        public static IFramePulse GetFramePulse(this SceneObject obj)
        {
            return obj.FramePulse;
        }

        /// <summary>Posts the named event to the object's state machine (an object without one ignores it).</summary>
        public static void PostStateMachineEvent(this SceneObject obj, FastString eventId)
        {
            if (obj.StateMachine != null)
                obj.StateMachine.PostEvent(new ParamEvent<FastString>(eventId));
        }

        /// <summary>Posts the named event to a child component that is a scene object (a render target's
        /// content, Components.All[0]) or a V3 control node (a referent's child taken as a node,
        /// PreAnticipatedReferenceAnticipatorsActivator); any other component has no state machine and ignores it.</summary>
        public static void PostStateMachineEvent(this GameComponent component, FastString eventId)
        {
            if (component is SceneObject obj)
                obj.PostStateMachineEvent(eventId);
            else if (component is Evtero.Scene.V3.ControlNode node)
                node.PostStateMachineEvent(eventId);
        }

        /// <summary>Posts the event and completes when the state it names has run its enter action.</summary>
        public static Task PostStateMachineEventAsync(this SceneObject obj, FastString eventId)
        {
            var completion = new TaskCompletionSource<bool>();
            var action = obj.GetStateMachineAction(eventId);
            if (action != null)
            {
                System.Action done = null;
                done = () =>
                {
                    action.Done -= done;
                    completion.TrySetResult(true);
                };
                action.Done += done;
            }
            obj.PostStateMachineEvent(eventId);
            if (action == null)
                completion.TrySetResult(true);
            return completion.Task;
        }

        /// <summary>The enter action of the object's state with that id, null for no such state.</summary>
        public static AbstractIntervalAction GetStateMachineAction(this SceneObject obj, FastString stateId)
        {
            if (obj.StateMachine == null)
                return null;
            var state = obj.StateMachine.FindStateById(stateId);
            return state != null ? state.EnterAction : null;
        }

        /// <summary>How long entering the object's state runs (its enter action's duration), 0 for no such state.</summary>
        public static float FindStateDuration(this SceneObject obj, FastString stateId)
        {
            var action = obj.GetStateMachineAction(stateId);
            return action != null ? action.Duration : 0f;
        }

        /// <summary>The nearest of the object's three nearest parents whose state machine has a state with that id, null for none.</summary>
        public static SceneObject GetParentWithRequiredState(this SceneObject obj, FastString stateId)
        {
            var parent = obj.Parent as SceneObject;
            for (int level = 0; level < 3 && parent != null; level++)
            {
                if (parent.StateMachine != null && parent.StateMachine.FindStateById(stateId) != null)
                    return parent;
                parent = parent.Parent as SceneObject;
            }
            return null;
        }

        /// <summary>The object as a text label: itself when it is one, else its first direct text child (null for none).</summary>
        public static TextSceneObject AsText(this SceneObject obj)
        {
            return obj as TextSceneObject ?? obj.GetFirstChild<TextSceneObject>();
        }

        /// <summary>Turns the object to point along the direction from <paramref name="from"/> to <paramref name="to"/> (its x axis along it).</summary>
        public static void Rotate(this SceneObject obj, Vector2D from, Vector2D to)
        {
            obj.Model.Angle = (float)(Vector2D.Angle(from, to) * 180.0 / System.Math.PI);
        }

        /// <summary>The first direct child of the object of type T, null for none.</summary>
        public static T GetFirstChild<T>(this SceneObject obj) where T : class
        {
            var children = obj.Components.All;
            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i] as T;
                if (child != null)
                    return child;
            }
            return null;
        }

        /// <summary>Collects pattern{startIndex}, pattern{startIndex + 1}, ... under the object until one is missing.</summary>
        public static IList<T> GetAllChildByPattern<T>(this SceneObject obj, string pattern, int startIndex = 0) where T : class
        {
            var list = new List<T>();
            for (int i = startIndex; ; i++)
            {
                var found = obj.FindById<T>(string.Format(pattern, i));
                if (found == null)
                    break;
                list.Add(found);
            }
            return list;
        }

        /// <summary>The object itself when it has a state machine, else the nearest object under it that has one (breadth first).</summary>
        public static SceneObject FindByControl(this SceneObject obj)
        {
            var queue = new Queue<SceneObject>();
            queue.Enqueue(obj);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                if (current.StateMachine != null)
                    return current;
                var children = current.Components.All;
                for (int i = 0; i < children.Count; i++)
                {
                    var child = children[i] as SceneObject;
                    if (child != null)
                        queue.Enqueue(child);
                }
            }
            return null;
        }
    }
}
