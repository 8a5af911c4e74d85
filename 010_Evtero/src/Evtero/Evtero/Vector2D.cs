/*
 * Float 2D vector for positions and directions, with component-wise arithmetic as operators and
 * static methods, plus length, distance, angle, rotation and interpolation. The ref and out
 * overloads compute the same results as their by-value twins while passing the structs by
 * reference. Equality and hashing use the exact float values.
 */
using System;

namespace Evtero
{
	public struct Vector2D : IEquatable<Vector2D>
	{
		public static readonly Vector2D Zero = new Vector2D(0f, 0f);
		public static readonly Vector2D One = new Vector2D(1f, 1f);
		/// <summary>
		/// Both components are positive infinity.
		/// </summary>
		public static readonly Vector2D Infinity = new Vector2D(float.PositiveInfinity, float.PositiveInfinity);

		public float X;
		public float Y;

		public Vector2D(float x, float y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// Widens the integer coordinates to float.
		/// </summary>
		public Vector2D(Point point)
		{
			X = point.X;
			Y = point.Y;
		}

		public float Length()
		{
			// Euclidean length: (3, 4) gives 5.
			return (float)Math.Sqrt(X * X + Y * Y);
		}

		public void Normalize()
		{
			float length = Length();
			// A zero vector is left unchanged instead of being divided by zero; (3, 4) becomes
			// (0.6, 0.8).
			if (length > 0f)
			{
				X /= length;
				Y /= length;
			}
		}

		public static void Set(float x, float y, ref Vector2D result)
		{
			result.X = x;
			result.Y = y;
		}

		public static Vector2D Add(Vector2D value1, Vector2D value2)
		{
			return new Vector2D(value1.X + value2.X, value1.Y + value2.Y);
		}

		public static void Add(ref Vector2D value1, ref Vector2D value2, out Vector2D result)
		{
			result = new Vector2D(value1.X + value2.X, value1.Y + value2.Y);
		}

		public static Vector2D Subtract(Vector2D value1, Vector2D value2)
		{
			return new Vector2D(value1.X - value2.X, value1.Y - value2.Y);
		}

		public static void Subtract(ref Vector2D value1, ref Vector2D value2, out Vector2D result)
		{
			result = new Vector2D(value1.X - value2.X, value1.Y - value2.Y);
		}

		/// <summary>
		/// Component-wise, not a dot product: (2, 3) times (4, 5) gives (8, 15).
		/// </summary>
		public static Vector2D Multiply(Vector2D value1, Vector2D value2)
		{
			return new Vector2D(value1.X * value2.X, value1.Y * value2.Y);
		}

		public static Vector2D Multiply(Vector2D value, float factor)
		{
			return new Vector2D(value.X * factor, value.Y * factor);
		}

		public static void Multiply(ref Vector2D value, float factor, out Vector2D result)
		{
			result = new Vector2D(value.X * factor, value.Y * factor);
		}

		/// <summary>
		/// A zero divisor follows float rules and yields infinity or NaN, with no exception.
		/// </summary>
		public static Vector2D Divide(Vector2D value1, Vector2D value2)
		{
			return new Vector2D(value1.X / value2.X, value1.Y / value2.Y);
		}

		public static Vector2D Divide(Vector2D value, float divider)
		{
			return new Vector2D(value.X / divider, value.Y / divider);
		}

		public static float Distance(Vector2D value1, Vector2D value2)
		{
			// (0, 0) to (3, 4) gives 5.
			float dx = value1.X - value2.X, dy = value1.Y - value2.Y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		public static void Distance(ref Vector2D value1, ref Vector2D value2, out float result)
		{
			result = Distance(value1, value2);
		}

		public static float Angle(ref Vector2D value1, ref Vector2D value2)
		{
			// Angle in radians of the direction from value1 to value2, between -π and π: (0, 0) to
			// (0, 1) gives π/2.
			return (float)Math.Atan2(value2.Y - value1.Y, value2.X - value1.X);
		}

		public static float Angle(Vector2D value1, Vector2D value2)
		{
			return Angle(ref value1, ref value2);
		}

		public static void Rotate(ref Vector2D value, float angle, ref Vector2D result)
		{
			// Rotates by angle radians, counterclockwise when Y points up: (1, 0) by π/2 gives
			// about (0, 1). Both results are computed before either field is written, so value and
			// result may be the same variable.
			float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
			float x = value.X * cos - value.Y * sin;
			float y = value.X * sin + value.Y * cos;
			result.X = x;
			result.Y = y;
		}

		public static Vector2D LinearInterpolation(Vector2D value1, Vector2D value2, float amount)
		{
			// Each axis is interpolated on its own through MathHelper.
			return new Vector2D(MathHelper.LinearInterpolation(value1.X, value2.X, amount),
								MathHelper.LinearInterpolation(value1.Y, value2.Y, amount));
		}

		public static void LinearInterpolation(ref Vector2D value1, ref Vector2D value2, float amount, out Vector2D result)
		{
			result = LinearInterpolation(value1, value2, amount);
		}

		public static Vector2D CubicInterpolation(Vector2D value1, Vector2D value2, Vector2D value3, Vector2D value4, float amount)
		{
			return new Vector2D(MathHelper.CubicInterpolation(value1.X, value2.X, value3.X, value4.X, amount),
								MathHelper.CubicInterpolation(value1.Y, value2.Y, value3.Y, value4.Y, amount));
		}

		public static Vector2D operator +(Vector2D value1, Vector2D value2)
		{
			return new Vector2D(value1.X + value2.X, value1.Y + value2.Y);
		}

		public static Vector2D operator -(Vector2D value1, Vector2D value2)
		{
			return new Vector2D(value1.X - value2.X, value1.Y - value2.Y);
		}

		public static Vector2D operator -(Vector2D value)
		{
			return new Vector2D(-value.X, -value.Y);
		}

		/// <summary>
		/// Component-wise, like Multiply.
		/// </summary>
		public static Vector2D operator *(Vector2D value1, Vector2D value2)
		{
			return new Vector2D(value1.X * value2.X, value1.Y * value2.Y);
		}

		public static Vector2D operator *(Vector2D value, float factor)
		{
			return new Vector2D(value.X * factor, value.Y * factor);
		}

		public static Vector2D operator *(float factor, Vector2D value)
		{
			return new Vector2D(value.X * factor, value.Y * factor);
		}

		public static Vector2D operator /(Vector2D value1, Vector2D value2)
		{
			return new Vector2D(value1.X / value2.X, value1.Y / value2.Y);
		}

		public static Vector2D operator /(Vector2D value, float divider)
		{
			return new Vector2D(value.X / divider, value.Y / divider);
		}

		public static bool operator ==(Vector2D value1, Vector2D value2)
		{
			return value1.X == value2.X && value1.Y == value2.Y;
		}

		public static bool operator !=(Vector2D value1, Vector2D value2)
		{
			return !(value1 == value2);
		}

		public bool Equals(Vector2D other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			return obj is Vector2D && this == (Vector2D)obj;
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ (Y.GetHashCode() * 397);
		}

		public override string ToString()
		{
			return String.Format("Vector2D (X: {0}, Y: {1})", X, Y);
		}
	}
}
