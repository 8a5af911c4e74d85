namespace Evtero.Scene.V3.Layout
{
    /// <summary>
    /// Places its visible children one after another in draw order, left to right (or top to bottom when Vertical),
    /// Spacing apart, each taking its bounds times its scale; children whose LayoutElement is ignored keep their place.
    /// The group's BoundingRect becomes the size of the row. Arranged on every update and on Arrange().
    /// </summary>
    public class LinearLayoutGroupNode : ContainerNode
    {
        public LinearLayoutGroupNode(Game game) : base(game)
        {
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
                // the child's top-left corner (its bounds' corner, after Origin and Scale) lands at the offset
                float left = (rect.X - t.Origin.X) * t.Scale.X, top = (rect.Y - t.Origin.Y) * t.Scale.Y;
                if (Vertical)
                {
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
            int length = (int)System.Math.Ceiling(offset), across = (int)System.Math.Ceiling(thickness);
            BoundingRect = Vertical ? new Rectangle(0, 0, across, length) : new Rectangle(0, 0, length, across);
        }

        public override void Update(GameTime time, Evtero.Models.TransformModel transformModel, Evtero.Models.AbstractModel[] customModels)
        {
            Arrange();
            base.Update(time, transformModel, customModels);
        }
    }
}
