using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    /// <summary>A block of text shown with a glyph map, wrapped at the width of the node's BoundingRect.</summary>
    public class MultilineBitmapTextNode : AbstractNode
    {
        private readonly TextBlockRenderer _textBlockRenderer = new TextBlockRenderer();

        public MultilineBitmapTextNode(Game game) : base(game)
        {
        }

        public TextBlockRenderer TextBlockRenderer
        {
            get { return _textBlockRenderer; }
        }

        public TextRenderer TextRenderer
        {
            get { return _textBlockRenderer; }
        }

        public override Rectangle BoundingRect
        {
            get { return base.BoundingRect; }
            set
            {
                base.BoundingRect = value;
                _textBlockRenderer.Size = value.Size;
            }
        }
    }
}
