/*
 * Geometry helpers for integer and float rectangles: midpoints, top-left corners, right and bottom
 * edges, and conversion of a float rectangle to the smallest integer rectangle that covers it.
 */
namespace Evtero.Ext
{
    public static class RectangleExtensions
    {
        public static Vector2D GetMidpoint(this Rectangle rect)
        {
            // Dividing by 2f keeps the half unit, so Rectangle(0,0,5,5) has its midpoint at (2.5,
            // 2.5).
            return new Vector2D(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
        }

        public static Vector2D GetMidpoint(this RectangleF rect)
        {
            return new Vector2D(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
        }

        public static Vector2D GetLeftTop(this RectangleF rect)
        {
            return new Vector2D(rect.X, rect.Y);
        }

        public static Vector2D GetLeftTop(this Rectangle rect)
        {
            return new Vector2D(rect.X, rect.Y);
        }

        public static float GetRight(this RectangleF rect)
        {
            return rect.X + rect.Width;
        }

        public static float GetBottom(this RectangleF rect)
        {
            return rect.Y + rect.Height;
        }

        public static int GetRight(this Rectangle rect)
        {
            // Right and bottom are exclusive edges: X + Width, not X + Width - 1.
            return rect.X + rect.Width;
        }

        public static int GetBottom(this Rectangle rect)
        {
            return rect.Y + rect.Height;
        }

        public static Rectangle ToRectangle(this RectangleF rect)
        {
            // Left and top are floored while right and bottom are ceiled. For example, X 1.5 with
            // Width 2 gives left 1 and right ceil(3.5) = 4, so the width is 3.
            var left = (int)System.Math.Floor(rect.X);
            var top = (int)System.Math.Floor(rect.Y);
            return new Rectangle(left, top, (int)System.Math.Ceiling(rect.X + rect.Width) - left, (int)System.Math.Ceiling(rect.Y + rect.Height) - top);
        }
    }
}
