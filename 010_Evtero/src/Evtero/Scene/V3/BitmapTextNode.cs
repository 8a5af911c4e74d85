using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    /// <summary>A line of text shown with a glyph map; its renderer's Size follows the node's BoundingRect.</summary>
    public class BitmapTextNode : AbstractNode
    {
        private readonly TextLineRenderer _textLineRenderer = new TextLineRenderer();

        public BitmapTextNode(Game game) : base(game)
        {
        }

        public TextLineRenderer TextLineRenderer
        {
            get { return _textLineRenderer; }
        }

        public TextRenderer TextRenderer
        {
            get { return _textLineRenderer; }
        }

        public override Rectangle BoundingRect
        {
            get { return base.BoundingRect; }
            set
            {
                base.BoundingRect = value;
                _textLineRenderer.Size = value.Size;
            }
        }
    }
}
