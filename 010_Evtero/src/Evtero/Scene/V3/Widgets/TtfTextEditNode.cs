/*
 * A text edit node that gives the base class one TextEditLineRenderer, created with the node and
 * returned on every access.
 */
using Evtero.Renderers;

namespace Evtero.Scene.V3.Widgets
{
    public class TtfTextEditNode : AbstractTextEditNode
    {
        private readonly TextEditLineRenderer _textLineRenderer = new TextEditLineRenderer();

        public TtfTextEditNode(Game game) : base(game)
        {
        }

        public override TextEditLineRenderer TextLineRenderer
        {
            get { return _textLineRenderer; }
        }
    }
}
