/*
 * Lays out this node's own children in a row or column by writing their transform positions, and
 * sizes the node to fit them. A nested LinearLayoutGroup measures the same children for the
 * Evtero.Layouts system without moving them. Hidden children and children whose LayoutElement has
 * Ignore set are skipped by both passes. Arrange runs on every Update, before the base update.
 */
using Evtero.Layouts.Elements;

namespace Evtero.Scene.V3.Layout
{
    public class LinearLayoutGroupNode : ContainerNode
    {
        private Evtero.Layouts.AbstractLayoutGroup _layoutGroup;

        public LinearLayoutGroupNode(Game game) : base(game)
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards, bound to this node.
        /// </summary>
        public Evtero.Layouts.AbstractLayoutGroup AbstractLayoutGroup
        {
            get { return _layoutGroup ?? (_layoutGroup = new LinearLayoutGroup(this)); }
        }

        public bool Vertical { get; set; }

        public float Spacing { get; set; }

        public void Arrange()
        {
            float offset = 0, thickness = 0;
            bool first = true;
            foreach (var child in Children)
            {
                if (child.Hidden || child.LayoutElement.Ignore)
                    continue;
                if (!first)
                    offset += Spacing;
                first = false;

                var t = child.TransformModel;
                var rect = child.BoundingRect;
                float width = rect.Width * t.Scale.X, height = rect.Height * t.Scale.Y;
                // left and top are the scaled distances from the transform position to the
                // bounding-rect corner. Subtracting them puts that corner exactly at the running
                // offset.
                float left = (rect.X - t.Origin.X) * t.Scale.X, top = (rect.Y - t.Origin.Y) * t.Scale.Y;
                if (Vertical)
                {
                    // Example: vertical, rect (4, 6, 20, 10), Origin (0, 0), Scale 2 gives left 8
                    // and top 12. A child at offset 0 gets Position (−8, −12) and advances the
                    // offset by 20.
                    t.Position = new Vector2D(-left, offset - top);
                    offset += height;
                    if (width > thickness) thickness = width;
                }
                else
                {
                    t.Position = new Vector2D(offset - left, -top);
                    offset += width;
                    if (height > thickness) thickness = height;
                }
            }
            // Lengths are rounded up to whole units for the integer bounding rect.
            int length = (int)System.Math.Ceiling(offset), across = (int)System.Math.Ceiling(thickness);
            BoundingRect = Vertical ? new Rectangle(0, 0, across, length) : new Rectangle(0, 0, length, across);
        }

        public override void Update(GameTime time, Evtero.Models.TransformModel transformModel, Evtero.Models.AbstractModel[] customModels)
        {
            Arrange();
            base.Update(time, transformModel, customModels);
        }

        /// <summary>
        /// Reports the group's measured extent to the layout system. It repeats Arrange's spacing
        /// and skip rules but never changes positions.
        /// </summary>
        private sealed class LinearLayoutGroup : Evtero.Layouts.AbstractLayoutGroup
        {
            private readonly LinearLayoutGroupNode _node;

            public LinearLayoutGroup(LinearLayoutGroupNode node)
            {
                _node = node;
            }

            public override void GetElementInfo(out ElementInfo info)
            {
                float length = 0, thickness = 0;
                bool first = true;
                foreach (var child in _node.Children)
                {
                    if (child.Hidden || child.LayoutElement.Ignore)
                        continue;
                    if (!first)
                        length += _node.Spacing;
                    first = false;

                    var scale = child.TransformModel.Scale;
                    var rect = child.BoundingRect;
                    float width = rect.Width, height = rect.Height;
                    // For a text block with non-empty text, the formatted text height replaces the
                    // bounding height. So this measurement can differ from the bounds Arrange
                    // produces for the same children.
                    var text = child as TextBlockRendererNode;
                    if (text != null && !string.IsNullOrEmpty(text.TextBlockRenderer.Text))
                        height = text.TextBlockRenderer.FormatBounds.Height;
                    width *= scale.X;
                    height *= scale.Y;
                    if (_node.Vertical)
                    {
                        length += height;
                        if (width > thickness) thickness = width;
                    }
                    else
                    {
                        length += width;
                        if (height > thickness) thickness = height;
                    }
                }
                // The measured extent is passed for all three ElementAxisInfo arguments.
                var along = new ElementAxisInfo(length, length, length);
                var across = new ElementAxisInfo(thickness, thickness, thickness);
                // Along and across are swapped for vertical groups, so the first argument always
                // holds the horizontal extent.
                info = _node.Vertical ? new ElementInfo(across, along) : new ElementInfo(along, across);
            }
        }
    }
}
