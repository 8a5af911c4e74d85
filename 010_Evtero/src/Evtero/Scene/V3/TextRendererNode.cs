using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    /// <summary>A node showing one line of text.</summary>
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
