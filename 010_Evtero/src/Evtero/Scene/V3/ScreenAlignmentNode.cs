/*
 * Pins a node to an edge or the center of the current screen projection on each axis
 * independently. Before the base update, the node's position is converted to world space. The
 * aligned axes are replaced with screen coordinates plus Margin, and the result is converted back
 * into the parent's space. An axis left at None keeps its current coordinate.
 */
using Evtero.Models;

namespace Evtero.Scene.V3
{
    public class ScreenAlignmentNode : ContainerNode
    {
        public enum Horizontal
        {
            None,
            Left,
            Center,
            Right
        }

        public enum Vertical
        {
            None,
            Top,
            Center,
            Bottom
        }

        public ScreenAlignmentNode(Game game)
            : base(game)
        {
        }

        public Horizontal HorizontalAlignment { get; set; }

        public Vertical VerticalAlignment { get; set; }

        public Vector2D Margin { get; set; }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            // With both axes None, Position is left untouched, so manual placement still works.
            if (HorizontalAlignment != Horizontal.None || VerticalAlignment != Vertical.None)
            {
                Align(transformModel);
            }

            base.Update(time, transformModel, customModels);
        }

        private void Align(TransformModel parent)
        {
            var screen = Game.GetCurrentProjection();
            // Without a parent transform, Position is treated as already in world space.
            var current = parent != null ? parent.TransformVector(TransformModel.Position) : TransformModel.Position;

            float x = current.X;
            switch (HorizontalAlignment)
            {
                case Horizontal.Left:
                    x = screen.X + Margin.X;
                    break;
                case Horizontal.Center:
                    x = screen.X + screen.Width / 2f + Margin.X;
                    break;
                case Horizontal.Right:
                    // Right and Bottom subtract the margin to move inward. With screen X 0 and
                    // Width 800, Margin.X 20 gives 780 for Right and 420 for Center.
                    x = screen.X + screen.Width - Margin.X;
                    break;
            }

            float y = current.Y;
            switch (VerticalAlignment)
            {
                case Vertical.Top:
                    y = screen.Y + Margin.Y;
                    break;
                case Vertical.Center:
                    y = screen.Y + screen.Height / 2f + Margin.Y;
                    break;
                case Vertical.Bottom:
                    y = screen.Y + screen.Height - Margin.Y;
                    break;
            }

            var world = new Vector2D(x, y);
            // Converting back to parent space makes the world position land on the computed point
            // under the parent's transform.
            TransformModel.Position = parent != null ? parent.InvertTransformVector(world) : world;
        }
    }
}
