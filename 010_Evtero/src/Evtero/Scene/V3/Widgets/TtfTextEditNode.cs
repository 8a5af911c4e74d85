using Evtero.Renderers;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>A text field whose line is shown with a glyph map rendered from a TrueType font (as TtfTextNode).</summary>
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
