/*
 * Holds a 2x2 float matrix laid out row by row as [A B; C D] and transforms 2D vectors with it. It
 * covers products with scalars, matrices and column vectors, inversion, column scaling, and
 * building rotation, scale and skew matrices. Most operations come in a by-value form and a
 * ref/out form that avoids copying the struct. A vector (x, y) maps to (A*x + B*y, C*x + D*y).
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero
{
	[StructLayout(LayoutKind.Sequential)]
	public struct Matrix2D : IEquatable<Matrix2D>
	{
		public static readonly Matrix2D Identity = new Matrix2D(1, 0, 0, 1);

		public float A;
		public float B;
		public float C;
		public float D;

		public Matrix2D(float a, float b, float c, float d)
		{
			this.A = a;
			this.B = b;
			this.C = c;
			this.D = d;
		}

		public Matrix2D(Matrix2D m)
		{
			this.A = m.A;
			this.B = m.B;
			this.C = m.C;
			this.D = m.D;
		}

		public bool Equals(Matrix2D other)
		{
			return A == other.A && B == other.B && C == other.C && D == other.D;
		}

		public float Determinant()
		{
			return A * D - B * C;
		}

		/// <summary>
		/// Builds the adjugate [D -B; -C A] and scales it by 1/determinant. A zero determinant
		/// gives infinite or NaN entries instead of an exception. Example: [2 0; 0 4] has
		/// determinant 8, and the adjugate [4 0; 0 2] times 1/8 gives [0.5 0; 0 0.25].
		/// </summary>
		public static Matrix2D Invert(Matrix2D m)
		{
			Matrix2D inverted = new Matrix2D(m.D, -m.B, -m.C, m.A);
			Matrix2D.Multiply(ref inverted, 1 / m.Determinant(), out inverted);
			return inverted;
		}

		public static void Invert(ref Matrix2D m, out Matrix2D res)
		{
			res = new Matrix2D(m.D, -m.B, -m.C, m.A);
			Matrix2D.Multiply(ref res, 1 / m.Determinant(), out res);
		}

		public static Matrix2D Multiply(Matrix2D m1, float f)
		{
			Matrix2D m;
			m.A = m1.A * f;
			m.B = m1.B * f;
			m.C = m1.C * f;
			m.D = m1.D * f;
			return m;
		}
		
		public static void Multiply(ref Matrix2D m1, float f, out Matrix2D res)
		{
			res.A = m1.A * f;
			res.B = m1.B * f;
			res.C = m1.C * f;
			res.D = m1.D * f;
		}

		public static Matrix2D Multiply(Matrix2D m1, Matrix2D m2)
		{
			Matrix2D n;

			n.A = m1.A * m2.A + m1.B * m2.C;
			n.B = m1.A * m2.B + m1.B * m2.D;
			n.C = m1.C * m2.A + m1.D * m2.C;
			n.D = m1.C * m2.B + m1.D * m2.D;

			return n;
		}
		
		public static void Multiply(ref Matrix2D m1, ref Matrix2D m2, out Matrix2D res)
		{
			// All four products go into locals before res is written, so res may be the same
			// variable as m1 or m2 without corrupting the later products.
			float a, b, c, d;
			a = m1.A * m2.A + m1.B * m2.C;
			b = m1.A * m2.B + m1.B * m2.D;
			c = m1.C * m2.A + m1.D * m2.C;
			d = m1.C * m2.B + m1.D * m2.D;
			res.D = d;
			res.C = c;
			res.B = b;
			res.A = a;
		}
		
		public static Vector2D Multiply(Matrix2D m1, Vector2D v1)
		{
			Vector2D v2;
			v2.X = m1.A * v1.X + m1.B * v1.Y;
			v2.Y = m1.C * v1.X + m1.D * v1.Y;
			return v2;
		}
	
		public static void Multiply(ref Matrix2D m1, ref Vector2D v1, out Vector2D res)
		{
			float x, y;
			x = m1.A * v1.X + m1.B * v1.Y;
			y = m1.C * v1.X + m1.D * v1.Y;
			res.Y = y;
			res.X = x;
		}
		
		/// <summary>
		/// Multiplies the first column (A, C) by X and the second column (B, D) by Y, which is the
		/// same as right-multiplying by a diagonal scale matrix.
		/// </summary>
		public static Matrix2D Scale(Matrix2D m1, Vector2D v1)
		{
			Matrix2D n;

			n.A = m1.A * v1.X;
			n.B = m1.B * v1.Y;
			n.C = m1.C * v1.X;
			n.D = m1.D * v1.Y;

			return n;
		}
		
		public static void Scale(ref Matrix2D m1, ref Vector2D v1)
		{
			m1.A = m1.A * v1.X;
			m1.B = m1.B * v1.Y;
			m1.C = m1.C * v1.X;
			m1.D = m1.D * v1.Y;
		}

		
		
		public static void Scale(ref Matrix2D m1, float X, float Y)
		{
			m1.A = m1.A * X;
			m1.B = m1.B * Y;
			m1.C = m1.C * X;
			m1.D = m1.D * Y;
		}

		public static void ExtractScale(ref Matrix2D m1, ref Vector2D scale)
		{
			// Each scale axis is the length of one column. A rotation scaled by (2, 3) gives back
			// 2 and 3, because cos² + sin² = 1 cancels the angle.
			scale.X = (float)Math.Sqrt(m1.A * m1.A + m1.C * m1.C);
			scale.Y = (float)Math.Sqrt(m1.B * m1.B + m1.D * m1.D);
		}

		public static Matrix2D CreateRotation(float angle)
		{
			Matrix2D m;

			float cos = (float)Math.Cos(angle);
			float sin = (float)Math.Sin(angle);

			// For angle π/2 this gives [0 -1; 1 0], which maps (1, 0) to (0, 1).
			m.A = cos; m.B = -sin;
			m.C = sin; m.D = cos;
			return m;
		}
		
		public static void CreateRotation(float angle, out Matrix2D res)
		{
			float cos = (float)Math.Cos(angle);
			float sin = (float)Math.Sin(angle);
			
			res.A = cos; res.B = -sin;
			res.C = sin; res.D = cos;
		}

		public static Matrix2D CreateScale(Vector2D scale)
		{
			Matrix2D m;
			m.A = scale.X; m.B = 0;
			m.C = 0; m.D = scale.Y;
			return m;
		}
		
		public static void CreateScale(Vector2D scale, out Matrix2D res)
		{
			res.A = scale.X; res.B = 0;
			res.C = 0; res.D = scale.Y;
		}

		public static Matrix2D CreateSkew(float skewX, float skewY)
		{
			Matrix2D m;

			// Sine and cosine values for skew amount
			float Clinear = (float)Math.Cos(skewX);
			float Slinear = -(float)Math.Sin(skewY);

			m.A = Clinear; m.B = Slinear;

			// Both branches give A = cos(skewX), B = -sin(skewY), C = sin(skewX) and D =
			// cos(skewY). With equal angles the result is exactly CreateRotation of that angle.
			if (skewX == skewY)
			{
				m.C = -m.B; m.D = m.A;
			}
			else
			{
				m.C = (float)Math.Sin(skewX); m.D = (float)Math.Cos(skewY);
			}
			return m;
		}
		
		public static void CreateSkew(float skewX, float skewY, out Matrix2D res)
		{
			// Sine and cosine values for skew amount
			float Clinear = (float)Math.Cos(skewX);
			float Slinear = -(float)Math.Sin(skewY);

			res.A = Clinear; res.B = Slinear;

			if (skewX == skewY)
			{
				res.C = -res.B; res.D = res.A;
			}
			else
			{
				res.C = (float)Math.Sin(skewX); res.D = (float)Math.Cos(skewY);
			}
		}
	}
}
