namespace Evtero.Scene.V3
{
    /// <summary>A container holding an instance of another scene of the art as its children.</summary>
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
