/*
 * Pixel rectangle for rendering, with value equality and a helper that fits a projection's aspect
 * ratio, centred, inside an area.
 */
using System;

namespace Evtero.Graphics
{
    public struct ViewPort : IEquatable<ViewPort>
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public ViewPort(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Rectangle Bounds
        {
            get { return new Rectangle(X, Y, Width, Height); }
        }

        /// <summary>
        /// Scales the projection by the smaller of the two ratios and centres the result, leaving
        /// bars on one axis. Example: an area of 1920x1080 with a projection of 800x600 gives scale
        /// 1.8 and a 1440x1080 viewport at x + 240. Any non-positive size returns the area
        /// unchanged, and Math.Min stops rounding from exceeding the area.
        /// </summary>
        public static ViewPort CreateViewPort(int x, int y, int width, int height, ref RectangleF projection)
        {
            if (projection.Width <= 0f || projection.Height <= 0f || width <= 0 || height <= 0)
                return new ViewPort(x, y, width, height);

            float scale = Math.Min(width / projection.Width, height / projection.Height);
            int viewWidth = Math.Min(width, (int)Math.Round(projection.Width * scale));
            int viewHeight = Math.Min(height, (int)Math.Round(projection.Height * scale));
            return new ViewPort(x + (width - viewWidth) / 2, y + (height - viewHeight) / 2, viewWidth, viewHeight);
        }

        public bool Equals(ViewPort other)
        {
            return X == other.X && Y == other.Y && Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is ViewPort && Equals((ViewPort)obj);
        }

        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing; the hash is multiplied by 397 before each
            // further field is mixed in.
            unchecked
            {
                int hash = X;
                hash = hash * 397 ^ Y;
                hash = hash * 397 ^ Width;
                return hash * 397 ^ Height;
            }
        }

        public override string ToString()
        {
            return $"{{X:{X} Y:{Y} Width:{Width} Height:{Height}}}";
        }
    }
}
