/*
 * Creates a container node under a parent from the game and canvas info, with an optional callback
 * that takes a ContainerNode.
 */
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.CanvasFactory
{
    public interface ICanvasCreator
    {
        ContainerNode CreateWithParent(ContainerNode parent, Evtero.Game game, CanvasInitializationInfo info, System.Action<ContainerNode> addChildAction = null);
    }
}
