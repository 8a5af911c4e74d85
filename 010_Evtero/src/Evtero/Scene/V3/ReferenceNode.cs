/*
 * A container node that adds only constructors, one of which passes a capacity to the base.
 */
namespace Evtero.Scene.V3
{
    public class ReferenceNode : ContainerNode
    {
        public ReferenceNode(Game game) : base(game)
        {
        }

        public ReferenceNode(Game game, int capacity) : base(game, capacity)
        {
        }
    }
}
