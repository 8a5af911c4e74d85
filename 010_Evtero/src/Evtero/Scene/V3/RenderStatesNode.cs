namespace Evtero.Scene.V3
{
    /// <summary>A container whose children are drawn with its own render states (blending, stencil).</summary>
    public class RenderStatesNode : ContainerNode
    {
        private readonly RenderStates _renderStates = new RenderStates();

        public RenderStatesNode(Game game) : base(game)
        {
        }

        public RenderStatesNode(Game game, int capacity) : base(game, capacity)
        {
        }

        public RenderStates RenderStates
        {
            get { return _renderStates; }
        }
    }
}
