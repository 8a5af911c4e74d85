using Evtero.Models;

namespace Evtero.Scene.V3.Layout
{
    /// <summary>How a node takes part in its parent's layout: its size (its bounds), its transform, and whether it is left out.</summary>
    public class LayoutElement : Evtero.Layouts.ILayoutElement
    {
        private readonly AbstractNode _node;

        public LayoutElement(AbstractNode node)
        {
            _node = node;
        }

        /// <summary>A node marked Ignore keeps its place and takes no room in the layout.</summary>
        public bool Ignore { get; set; }

        public Size Size
        {
            get { return new Size(_node.BoundingRect.Width, _node.BoundingRect.Height); }
        }

        public Size PrefferedSize
        {
            get { return Size; }
        }

        /// <summary>Setting it places the node so that the top-left corner of its bounds (after Origin and Scale) lands on the rect's corner.</summary>
        public Rectangle ElementRect
        {
            get { return _elementRect; }
            set
            {
                _elementRect = value;
                var t = _node.TransformModel;
                var rect = _node.BoundingRect;
                t.Position = new Vector2D(value.X - (rect.X - t.Origin.X) * t.Scale.X, value.Y - (rect.Y - t.Origin.Y) * t.Scale.Y);
            }
        }

        private Rectangle _elementRect;

        public TransformModel TransformModel
        {
            get { return _node.TransformModel; }
        }
    }
}
