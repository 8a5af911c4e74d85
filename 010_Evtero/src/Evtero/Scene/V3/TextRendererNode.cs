/*
 * Text node backed by a TextLineRenderer it creates itself. The same instance is exposed both
 * under its own type and as the TextRenderer the abstract text node works with.
 */
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    public class TextRendererNode : AbstractTextRendererNode
    {
        private readonly TextLineRenderer _textLineRenderer = new TextLineRenderer();

        public TextRendererNode(Game game) : base(game)
        {
        }

        public TextLineRenderer TextLineRenderer
        {
            get { return _textLineRenderer; }
        }

        public override TextRenderer TextRenderer
        {
            get { return _textLineRenderer; }
        }
    }
}
