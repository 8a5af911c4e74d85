/*
 * Adapts a scene node to the ILayoutElement contract. Sizes are read live from the node's bounding
 * rect and scale. Assigning ElementRect moves the node through its transform, so layout groups can
 * place it without knowing its origin or scale.
 */
using Evtero.Models;

namespace Evtero.Scene.V3.Layout
{
    public class LayoutElement : Evtero.Layouts.ILayoutElement
    {
        private readonly AbstractNode _node;

        public LayoutElement(AbstractNode node)
        {
            _node = node;
        }

        public bool Ignore { get; set; }

        public Size Size
        {
            get { return new Size(_node.BoundingRect.Width, _node.BoundingRect.Height); }
        }

        public Size PrefferedSize
        {
            // Width and height are rounded separately, so a 15-unit width at scale 0.5 reports 8.
            get { return new Size((int)System.Math.Round(Size.Width * _node.TransformModel.Scale.X), (int)System.Math.Round(Size.Height * _node.TransformModel.Scale.Y)); }
        }

        public Rectangle ElementRect
        {
            get { return _elementRect; }
            set
            {
                _elementRect = value;
                var t = _node.TransformModel;
                var rect = _node.BoundingRect;
                // Solves for the position that puts the scaled bounding-rect corner at value.
                // Example: rect.X 10, Origin.X 0, Scale.X 2, value.X 100 gives Position.X 100 − 20
                // = 80, and 80 + 10·2 lands on 100.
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
