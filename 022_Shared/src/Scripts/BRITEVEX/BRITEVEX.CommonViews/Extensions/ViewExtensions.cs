/*
 * Detaches a node from its parent only when that parent is a ContainerNode. With any other parent,
 * including a null one, the call does nothing.
 */
namespace BRITEVEX.CommonViews.Extensions
{
    using Evtero.Components;
    using Evtero.Scene.V3;

    public static class ViewExtensions
    {
        public static void RemoveFromParent(this AbstractNode childNode, ComponentRemoveMode mode)
        {
            if (childNode.Parent is ContainerNode node)
            {
                node.RemoveChild(childNode, mode);
            }
        }
    }
}
