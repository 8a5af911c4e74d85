/*
 * Integer axis-aligned rectangle with half-open bounds, so Right and Bottom lie just outside it.
 * It builds from floats, sizes and points, and offers containment and overlap tests, value
 * equality and a compact geometry string.
 */
using System;

namespace Evtero
{
	public struct Rectangle : IEquatable<Rectangle>
	{
		public static readonly Rectangle Empty = new Rectangle();

		public int X;
		public int Y;
		public int Width;
		public int Height;

		public Rectangle(int x, int y, int width, int height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Each float is cast to int, truncating toward zero: 1.9f becomes 1, -1.9f becomes -1.
		/// </summary>
		public Rectangle(float x, float y, float width, float height) : this((int)x, (int)y, (int)width, (int)height)
		{
		}

		public Rectangle(Size size) : this(0, 0, size.Width, size.Height)
		{
		}

		public Rectangle(Vector2D location, Size size) : this((int)location.X, (int)location.Y, size.Width, size.Height)
		{
		}

		public Rectangle(Point location, Size size) : this(location.X, location.Y, size.Width, size.Height)
		{
		}

		public Rectangle(Rectangle other) : this(other.X, other.Y, other.Width, other.Height)
		{
		}

		public int Left { get { return X; } }
		public int Top { get { return Y; } }
		public int Right { get { return X + Width; } }
		public int Bottom { get { return Y + Height; } }

		public Size Size { get { return new Size(Width, Height); } }

		/// <summary>
		/// True only when all four fields are 0; a zero-size rectangle at (5, 5) is not empty.
		/// </summary>
		public bool IsEmpty { get { return Width == 0 && Height == 0 && X == 0 && Y == 0; } }

		public bool IsZero { get { return X == 0 && Y == 0 && Width == 0 && Height == 0; } }

		public Vector2D Position()
		{
			return new Vector2D(X, Y);
		}

		public void ToSize(ref Size size)
		{
			size.Width = Width;
			size.Height = Height;
		}

		public bool Contains(int x, int y)
		{
			// The far edges are excluded: for (0, 0, 10, 10), (9, 9) is inside and (10, 10) is
			// not.
			return x >= X && x < X + Width && y >= Y && y < Y + Height;
		}

		public bool Contains(Point point)
		{
			return Contains(point.X, point.Y);
		}

		public static bool Intersects(Rectangle value1, Rectangle value2)
		{
			// Strict comparisons mean rectangles that only touch do not intersect: (0, 0, 10, 10)
			// and (10, 0, 5, 5) give false.
			return value1.X < value2.X + value2.Width && value2.X < value1.X + value1.Width &&
				   value1.Y < value2.Y + value2.Height && value2.Y < value1.Y + value1.Height;
		}

		public static RectangleF ToRectangleF(Rectangle value)
		{
			return new RectangleF(value.X, value.Y, value.Width, value.Height);
		}

		public static bool operator ==(Rectangle value1, Rectangle value2)
		{
			return value1.X == value2.X && value1.Y == value2.Y && value1.Width == value2.Width && value1.Height == value2.Height;
		}

		public static bool operator !=(Rectangle value1, Rectangle value2)
		{
			return !(value1 == value2);
		}

		public bool Equals(Rectangle other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			return obj is Rectangle && this == (Rectangle)obj;
		}

		public override int GetHashCode()
		{
			return X ^ (Y * 397) ^ (Width * 7919) ^ (Height * 104729);
		}

		public override string ToString()
		{
			return String.Format("Rectangle (X: {0}, Y: {1}, Width: {2}, Height: {3})", X, Y, Width, Height);
		}

		public string ToString(string format)
		{
			// Format "x" gives size then signed offsets: (5, -3, 640, 480) becomes "640x480+5-3",
			// and a zero offset prints as "+0"; any other format falls back to ToString().
			if (format == "x")
				return String.Format("{0}x{1}{2:+0;-0}{3:+0;-0}", Width, Height, X, Y);
			return ToString();
		}
	}
}
