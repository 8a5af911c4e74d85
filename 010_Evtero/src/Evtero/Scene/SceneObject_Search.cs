/*
 * Breadth-first search from a scene object for a component with a given id and type. It walks both
 * node children and complex-component children. GetAllChildByPattern repeats the search for
 * numbered ids until one is missing.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;

namespace Evtero.Scene
{
    public partial class SceneObject
    {
        public T BfSearch<T>(FastString id) where T : class
        {
            var queue = new Queue<GameComponent>();
            queue.Enqueue(this);
            while (queue.Count > 0)
            {
                var component = queue.Dequeue();
                // A host scene object is replaced by its node before the check, so the id compared
                // and the children walked are the node's.
                var host = component as NodeSceneObject;
                var sound = component as SoundPlayerNodeSceneObject;
                if (host != null)
                    component = host.Node;
                else if (sound != null)
                    component = sound.Node;
                if (component.Id == id && component is T)
                    return component as T;
                var node = component as AbstractNode;
                var complex = component as ComplexGameComponent;
                // Components with neither node children nor a component collection end their
                // branch here.
                var children = node != null ? node.Children : complex != null ? complex.Components.All : null;
                for (int i = 0; children != null && i < children.Count; i++)
                    queue.Enqueue(children[i]);
            }
            return null;
        }

        public AbstractNode BfSearch(FastString id)
        {
            return BfSearch<AbstractNode>(id);
        }

        public IList<T> GetAllChildByPattern<T>(string pattern, int startIndex = 0) where T : class
        {
            var list = new List<T>();
            for (int i = startIndex; ; i++)
            {
                // Example: with pattern "item{0}" and startIndex 0, it searches item0, item1 and
                // so on; if item2 is missing, the list holds two entries and higher numbers are
                // never tried.
                var found = BfSearch<T>(string.Format(pattern, i));
                if (found == null)
                    break;
                list.Add(found);
            }
            return list;
        }
    }
}
