using Evtero.Models;

namespace Evtero.Scene.V3
{
    /// <summary>A container whose children are drawn through its RasterizerModel (clipped to its scissor when that is on).</summary>
    public class RasterizerNode : ContainerNode
    {
        private readonly RasterizerModel _rasterizerModel = new RasterizerModel();

        public RasterizerNode(Game game) : base(game)
        {
        }

        public RasterizerModel RasterizerModel
        {
            get { return _rasterizerModel; }
        }
    }
}
