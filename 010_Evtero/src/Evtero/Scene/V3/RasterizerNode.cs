/*
 * A container node that owns one RasterizerModel for its whole lifetime, exposed read-only.
 */
using Evtero.Models;

namespace Evtero.Scene.V3
{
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
