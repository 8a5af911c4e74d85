namespace Evtero.Scene.V3
{
    /// <summary>A container that draws its children as one model (used to draw a subtree several times).</summary>
    public class ReferenceModelNode : ContainerNode
    {
        public ReferenceModelNode(Game game) : base(game)
        {
        }

        /// <summary>With room for <paramref name="capacity"/> children.</summary>
        public ReferenceModelNode(Game game, int capacity) : base(game, capacity)
        {
        }
    }
}
