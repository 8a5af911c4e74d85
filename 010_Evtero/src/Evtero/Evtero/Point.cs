/*
 * Integer 2D point with value equality, subtraction and conversion from a Vector2D.
 */
using System;

namespace Evtero
{
	public struct Point : IEquatable<Point>
	{
		public static readonly Point Zero = new Point();

		public int X;
		public int Y;

		public Point(int x, int y)
		{
			X = x;
			Y = y;
		}

		public static void FromVector(ref Vector2D vector, ref Point result)
		{
			// The casts truncate toward zero: (2.7, -1.9) becomes (2, -1).
			result.X = (int)vector.X;
			result.Y = (int)vector.Y;
		}

		public static bool operator ==(Point value1, Point value2)
		{
			return value1.X == value2.X && value1.Y == value2.Y;
		}

		public static bool operator !=(Point value1, Point value2)
		{
			return !(value1 == value2);
		}

		public static Point operator -(Point value1, Point value2)
		{
			return new Point(value1.X - value2.X, value1.Y - value2.Y);
		}

		public bool Equals(Point other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			return obj is Point && this == (Point)obj;
		}

		public override int GetHashCode()
		{
			// Scaling Y keeps swapped coordinates apart: (1, 0) hashes to 1, (0, 1) to 397.
			return X ^ (Y * 397);
		}

		public override string ToString()
		{
			return String.Format("Point (X: {0}, Y: {1})", X, Y);
		}
	}
}
