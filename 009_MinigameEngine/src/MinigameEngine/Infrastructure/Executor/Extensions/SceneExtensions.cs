/*
 * Resolves and builds dotted paths of child ids, such as `a.b.c`, resolving one segment at a time
 * from a root scene object. `GetUniqueId` prefixes ancestor ids until `IsIdUnique` accepts the
 * path. The last two methods run child add and remove on the game thread's
 * `SynchronizationContext` through `Send`, which blocks the caller until the action has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Evtero;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class SceneExtensions
    {
        public static string CombineToUniqueId(string firstId, string secondId, char separator = '.')
        {
            return string.Join(separator.ToString(), firstId, secondId);
        }

        /// <summary>
        /// Keeps every match at each step, so `a.b` returns each `b` found under each `a`.
        /// </summary>
        public static IEnumerable<SceneObject> FindAllByUniqueId(this SceneObject scene, string uniqueId, char separator = '.')
        {
            var ids = uniqueId.Split(separator);
            IEnumerable<SceneObject> startingIEnumerable = new List<SceneObject> {scene};

            return ids.Aggregate(startingIEnumerable,
                (current, id) => current.SelectMany(x => x.FindAllById<SceneObject>(id)));
        }

        /// <summary>
        /// Follows only the object `FindById` returns for each segment, so it walks one branch
        /// where `FindAllByUniqueId` explores all of them.
        /// </summary>
        public static SceneObject FindByUniqueId(this SceneObject scene, string uniqueId, char separator = '.')
        {
            var ids = uniqueId.Split(separator);

            var result = scene;
            foreach (var id in ids)
            {
                result = result.FindById<SceneObject>(id);
            }

            return result;
        }

        public static IEnumerable<SceneObject> FindElementsByStateId(this SceneObject scene, string stateId)
        {
            // Selects the objects whose state machine defines the given state id; objects without
            // a state machine are skipped.
            return scene.FindByType<SceneObject>().Where(x => x.StateMachine != null && x.StateMachine.FindStateById(stateId) != null);
        }

        public static string GetUniqueId(this SceneObject element, SceneObject rootScene)
        {
            if (element.Id == null)
            {
                // Scene Root has no Id, which is fine if search in scene. But if it is not scene root and has no Id, absolute nonsense
                return null;
            }

            var uniqueId = element.Id.String;
            // Walks upward, prefixing each ancestor id and skipping ancestors without one, until
            // the path is unique or the top is reached. For example, a second `b` in the scene
            // turns `b` into `a.b`.
            for (var parent = element.Parent; !rootScene.IsIdUnique(uniqueId) && parent != null; parent = parent.Parent)
            {
                if (parent.Id != null)
                {
                    uniqueId = CombineToUniqueId(parent.Id.String, uniqueId);
                }
            }
            return uniqueId;
        }

        public static bool IsIdUnique(this SceneObject scene, string uniqueId, char separator = '.')
        {
            var ids = uniqueId.Split(separator);

            var parent = scene;

            foreach (var currentId in ids)
            {
                var list = parent.FindAllById<SceneObject>(currentId);
                // Every segment must match at least one object, because `Single` throws when the
                // list is empty.
                if (list.Count() > 1)
                {
                    return false;
                }
                parent = list.Single();
            }

            return true;
        }

        public static void AddSceneAsChild(this SceneObject parent, SceneObject child)
        {
            // `Send` is synchronous, so the child is attached before this method returns.
            parent.Game.Platform.GameThreadEnvironment.SynchronizationContext.Send(
                e => { parent.AddChild(child); }, null);
        }

        public static void RemoveSceneInUiThread(this SceneObject parent, SceneObject child,
            ComponentRemoveMode mode = ComponentRemoveMode.Deinitialize)
        {
            parent.Game.Platform.GameThreadEnvironment.SynchronizationContext.Send(
                e => { parent.RemoveChild(child, mode); }, null);
        }
    }
}
