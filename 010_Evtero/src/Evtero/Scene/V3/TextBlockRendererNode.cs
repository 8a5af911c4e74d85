/*
 * Text node backed by a TextBlockRenderer it creates itself. The same instance is exposed both
 * under its own type and as the TextRenderer the abstract text node works with.
 */
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    public class TextBlockRendererNode : AbstractTextRendererNode
    {
        private readonly TextBlockRenderer _textBlockRenderer = new TextBlockRenderer();

        public TextBlockRendererNode(Game game) : base(game)
        {
        }

        public TextBlockRenderer TextBlockRenderer
        {
            get { return _textBlockRenderer; }
        }

        public override TextRenderer TextRenderer
        {
            get { return _textBlockRenderer; }
        }
    }
}
