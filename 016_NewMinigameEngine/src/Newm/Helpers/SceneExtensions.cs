/*
 * Extension helpers on SceneObject: strict id lookups that throw SceneObjectNotFoundException
 * instead of returning null, adding and removing children by id, and shortcuts to
 * PatternNodeSelector for numbered ids.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Exceptions;

namespace NewMinigameEngine.Helpers
{
    public static class SceneExtensions
    {
        public static SceneObject ById(this SceneObject obj,
            FastString id)
        {
            var returnedSceneObject = obj.FindById<SceneObject>(id);
            // A null from FindById becomes an exception naming the id, so callers never receive
            // null from ById.
            if (returnedSceneObject == null)
            {
                throw new SceneObjectNotFoundException(
                    string.Format("\"{0}\" can not be found", id));
            }
            return returnedSceneObject;
        }

        public static SceneObject ById(this SceneObject obj,
            SceneObject parent,
            FastString id)
        {
            // When parent is null the search falls back to the object the method was called on.
            return (parent ?? obj).ById(id);
        }

        public static T ById<T>(this SceneObject obj,
            FastString id) where T : SceneObject
        {
            // Same as the untyped ById, but the message also names the requested type.
            var returnedSceneObject = obj.FindById<T>(id);
            if (returnedSceneObject == null)
            {
                throw new SceneObjectNotFoundException(
                    string.Format("{0} with id \"{1}\" can not be found",
                        typeof (T),
                        id));
            }
            return returnedSceneObject;
        }

        public static IEnumerable<SceneObject> AllById(this SceneObject obj,
            FastString id)
        {
            return obj.AllById<SceneObject>(id);
        }

        public static IEnumerable<T> AllById<T>(this SceneObject obj,
            FastString id) where T : SceneObject
        {
            var returnedSceneObject = obj.FindAllById<T>(id);
            // Only a null result throws; an empty sequence is returned as is, so an id with no
            // matches can still yield no items without an error.
            if (returnedSceneObject == null)
            {
                throw new SceneObjectNotFoundException(
                    string.Format("{0}s with id \"{1}\" can not be found",
                        typeof(T),
                        id));
            }
            return returnedSceneObject;
        }

        public static void AddChildWithId(
            this SceneObject obj,
            SceneObject child,
            string id)
        {
            // The id is assigned before AddChild, so the child joins the parent already carrying
            // it.
            child.Id = id;
            obj.AddChild(child);
        }

        public static void RemoveChildById(
            this SceneObject obj,
            string id,
            ComponentRemoveMode mode =
                ComponentRemoveMode.Dispose )
        {
            // Goes through the strict ById, so an unknown id throws rather than removing nothing;
            // the default mode disposes the removed child.
            var child = obj.ById(id);
            obj.RemoveChild(child, mode);
        }

        public static IEnumerable<SceneObject> Select(this SceneObject obj, string pattern, int count)
        {
            // These overloads only forward to PatternNodeSelector, with the untyped ones fixed to
            // SceneObject.
            return PatternNodeSelector.Select<SceneObject>(obj, pattern, count);
        }

        public static IEnumerable<SceneObject> Select(this SceneObject obj, string pattern, IEnumerable<int> indices)
        {
            return PatternNodeSelector.Select<SceneObject>(obj, pattern, indices);
        }

        public static IEnumerable<T> Select<T>(this SceneObject obj, string pattern, int count) where T : GameComponent
        {
            return PatternNodeSelector.Select<T>(obj, pattern, count);
        }

        public static IEnumerable<T> Select<T>(this SceneObject obj, string pattern, IEnumerable<int> indices) where T : GameComponent
        {
            return PatternNodeSelector.Select<T>(obj, pattern, indices);
        }

        public static IEnumerable<T> Select<T>(this SceneObject obj, string pattern, int count, int startIndex) where T : GameComponent
        {
            return PatternNodeSelector.Select<T>(obj, pattern, count, startIndex);
        }
    }
}
