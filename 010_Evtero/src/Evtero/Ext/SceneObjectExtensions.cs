/*
 * Helpers for scene objects: posting events to their state machines, awaiting a target state's
 * enter action, looking up states, parents and children, and rotating the model. GameComponent
 * calls are routed by type to the scene-object or control-node versions. FindByControl searches
 * breadth-first through scene-object children for the first object with a state machine.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;

namespace Evtero.Ext
{
    public static class SceneObjectExtensions
    {
        public static IFramePulse GetFramePulse(this SceneObject obj)
        {
            return obj.FramePulse;
        }

        public static void PostStateMachineEvent(this SceneObject obj, FastString eventId)
        {
            if (obj.StateMachine != null)
                obj.StateMachine.PostEvent(new ParamEvent<FastString>(eventId));
        }

        public static void PostStateMachineEvent(this GameComponent component, FastString eventId)
        {
            if (component is SceneObject obj)
                obj.PostStateMachineEvent(eventId);
            else if (component is Evtero.Scene.V3.ControlNode node)
                node.PostStateMachineEvent(eventId);
        }

        public static Task PostStateMachineEventAsync(this SceneObject obj, FastString eventId)
        {
            // The task completes when the enter action of the state whose id equals eventId
            // finishes, or at once when there is no such action.
            var completion = new TaskCompletionSource<bool>();
            var action = obj.GetStateMachineAction(eventId);
            if (action != null)
            {
                // Declaring the handler first lets it unsubscribe itself, so it runs at most once.
                System.Action done = null;
                done = () =>
                {
                    action.Done -= done;
                    completion.TrySetResult(true);
                };
                // The handler is attached before the event is posted, so an action that finishes
                // while the event is being handled still completes the task.
                action.Done += done;
            }
            obj.PostStateMachineEvent(eventId);
            if (action == null)
                completion.TrySetResult(true);
            return completion.Task;
        }

        public static AbstractIntervalAction GetStateMachineAction(this SceneObject obj, FastString stateId)
        {
            if (obj.StateMachine == null)
                return null;
            // Returns null when there is no state machine or no state with that id.
            var state = obj.StateMachine.FindStateById(stateId);
            return state != null ? state.EnterAction : null;
        }

        public static float FindStateDuration(this SceneObject obj, FastString stateId)
        {
            var action = obj.GetStateMachineAction(stateId);
            // A missing state machine, state or enter action gives 0.
            return action != null ? action.Duration : 0f;
        }

        public static SceneObject GetParentWithRequiredState(this SceneObject obj, FastString stateId)
        {
            var parent = obj.Parent as SceneObject;
            // Checks at most three ancestors, starting at the direct parent. The object itself is
            // never checked, and a parent that is not a SceneObject ends the search.
            for (int level = 0; level < 3 && parent != null; level++)
            {
                if (parent.StateMachine != null && parent.StateMachine.FindStateById(stateId) != null)
                    return parent;
                parent = parent.Parent as SceneObject;
            }
            return null;
        }

        public static TextSceneObject AsText(this SceneObject obj)
        {
            // Returns the object itself when it is a text object, otherwise its first text child
            // among direct components; deeper descendants are not searched.
            return obj as TextSceneObject ?? obj.GetFirstChild<TextSceneObject>();
        }

        public static void Rotate(this SceneObject obj, Vector2D from, Vector2D to)
        {
            // The angle is treated as radians and converted to degrees, so pi/2 becomes 90.
            obj.Model.Angle = (float)(Vector2D.Angle(from, to) * 180.0 / System.Math.PI);
        }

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

        public static IList<T> GetAllChildByPattern<T>(this SceneObject obj, string pattern, int startIndex = 0) where T : class
        {
            var list = new List<T>();
            // Ids come from formatting pattern with consecutive indices, so "item{0}" from 0 tries
            // item0, item1 and so on. The search stops at the first missing id, so anything after
            // a gap is not returned.
            for (int i = startIndex; ; i++)
            {
                var found = obj.FindById<T>(string.Format(pattern, i));
                if (found == null)
                    break;
                list.Add(found);
            }
            return list;
        }

        public static SceneObject FindByControl(this SceneObject obj)
        {
            var queue = new Queue<SceneObject>();
            queue.Enqueue(obj);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                // The starting object is checked first, and only SceneObject components are queued
                // for the search.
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
