using System.Collections.Generic;
using Evtero.Scene.V3;

namespace Evtero.Scene
{
    // The children of a scene object as V3 code walks them (an icon of the reels engine's model taken as a node, e.g.
    // the reel action builders' icon.Children[0] as ControlNode): for a V3 node's host, the hosted node's children; else
    // each child as the node standing for it (a hosted V3 node itself, an older scene object its SceneObjectNode).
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
