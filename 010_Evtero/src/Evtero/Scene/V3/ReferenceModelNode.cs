/*
 * A container node that adds only constructors, one of which passes a capacity to the base.
 */
namespace Evtero.Scene.V3
{
    public class ReferenceModelNode : ContainerNode
    {
        public ReferenceModelNode(Game game) : base(game)
        {
        }

        public ReferenceModelNode(Game game, int capacity) : base(game, capacity)
        {
        }
    }
}
