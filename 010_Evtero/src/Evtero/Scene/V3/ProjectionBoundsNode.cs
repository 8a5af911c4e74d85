/*
 * A container whose bounding rect tracks the current screen projection. The projection's corners
 * are mapped into the node's local space, so the rect covers the visible area whatever transform
 * the node has. A projection with no width or height falls back to the stored base rect, which is
 * the only time the setter's value is returned.
 */
using System;

namespace Evtero.Scene.V3
{
    public class ProjectionBoundsNode : ContainerNode
    {
        public ProjectionBoundsNode(Game game)
            : base(game)
        {
        }

        public override Rectangle BoundingRect
        {
            get
            {
                var screen = Game.GetCurrentProjection();
                if (screen.Width <= 0 || screen.Height <= 0)
                {
                    return base.BoundingRect;
                }

                var topLeft = CalculateWorldToLocal(new Vector2D(screen.X, screen.Y));
                var bottomRight = CalculateWorldToLocal(new Vector2D(screen.X + screen.Width, screen.Y + screen.Height));
                // Min and Abs keep the rect well-formed when the transform flips an axis and the
                // mapped corners come out swapped.
                var left = Math.Min(topLeft.X, bottomRight.X);
                var top = Math.Min(topLeft.Y, bottomRight.Y);
                return new Rectangle(left, top, Math.Abs(bottomRight.X - topLeft.X), Math.Abs(bottomRight.Y - topLeft.Y));
            }
            set { base.BoundingRect = value; }
        }
    }
}
