/*
 * Gives SceneObject a Children list of nodes. A NodeSceneObject returns its node's own children
 * list. Any other scene object builds a list from its components, keeping those that are nodes and
 * wrapping those that are scene objects as nodes.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;

namespace Evtero.Scene
{
    public partial class SceneObject
    {
        public IReadOnlyList<AbstractNode> Children
        {
            get
            {
                var nodeHost = this as NodeSceneObject;
                if (nodeHost != null)
                {
                    return nodeHost.Node.Children;
                }
                // A new list is built on every read, so changing it does not change the
                // components; components that are neither nodes nor scene objects are left out.
                var children = new List<AbstractNode>();
                var components = Components.All;
                for (int i = 0; i < components.Count; i++)
                {
                    var node = components[i] as AbstractNode;
                    if (node == null)
                    {
                        var sceneObject = components[i] as SceneObject;
                        node = sceneObject != null ? SceneObjectNode.AsNode(sceneObject) : null;
                    }
                    if (node != null)
                    {
                        children.Add(node);
                    }
                }
                return children;
            }
        }
    }
}
