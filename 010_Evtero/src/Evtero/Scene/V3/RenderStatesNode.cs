/*
 * A container node that owns one RenderStates instance for its lifetime. Callers change the blend
 * state and effect on it rather than replacing it.
 */
namespace Evtero.Scene.V3
{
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
