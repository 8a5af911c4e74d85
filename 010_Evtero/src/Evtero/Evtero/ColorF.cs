using System;
using System.Runtime.InteropServices;

namespace Evtero
{
	/// <summary>
	/// Represents a 128 bit RGBA color, the channels ordered bottom to top in RGBA order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ColorF : IEquatable<ColorF>
	{
		/// <summary>
		/// Completely transparent.
		/// </summary>
		public static readonly ColorF Transparent = default(ColorF);

		/// <summary>
		/// White color.
		/// </summary>
		public static readonly ColorF White = new ColorF(1, 1, 1, 1);

		public const float Inverse255 = 0.003921569f;

		/// <summary>
		/// Red component as floating point number. Expected range is [0..1].
		/// </summary>
		public float R;

		/// <summary>
		/// Green component as floating point number. Expected range is [0..1].
		/// </summary>
		public float G;

		/// <summary>
		/// Blue component as floating point number. Expected range is [0..1].
		/// </summary>
		public float B;

		/// <summary>
		/// Alpha component as floating point number. Expected range is [0..1].
		/// </summary>
		public float A;

		/// <summary>
		/// Constructs color from 32 bit Color.
		/// </summary>
		/// <param name="color">32 bit Color.</param>
		public ColorF(Color color)
		{
			R = color.R * Inverse255;
			G = color.G * Inverse255;
			B = color.B * Inverse255;
			A = color.A * Inverse255;
		}

		/// <summary>
		/// Constructs color from floating point components.
		/// </summary>
		/// <param name="R">Red component as floating point number. Expected range is [0..1].</param>
		/// <param name="G">Green component as floating point number. Expected range is [0..1].</param>
		/// <param name="B">Blue component as floating point number. Expected range is [0..1].</param>
		/// <param name="A">Alpha component as floating point number. Expected range is [0..1].</param>
		public ColorF(float R, float G, float B, float A)
		{
			this.R = R;
			this.G = G;
			this.B = B;
			this.A = A;
		}
		/// <summary>
		/// Indicates whether the current color is equal to another color.
		/// </summary>
		/// <param name="other">An color to compare with this color.</param>
		/// <returns>true if the current color is equal to the other parameter; otherwise, false.</returns>
		public bool Equals(ColorF other)
		{
			return R == other.R && G == other.G && B == other.B && A == other.A;
		}

		/// <summary>
		/// Returns ColorF that are result of linear interpolation of specified colors.
		/// Passed value must be in range [0..1].
		/// </summary>
		/// <param name="color1">Source ColorF.</param>
		/// <param name="color2">Destination ColorF.</param>
		/// <param name="amount">Value between 0 and 1 indicating the weight of the second source ColorF components.</param>
		/// <returns>ColorResult of linear interpolation of specified colors.</returns>
		public static ColorF LinearInterpolation(ColorF color1, ColorF color2, float amount)
		{
			return new ColorF(
				MathHelper.LinearInterpolation(color1.R, color2.R, amount),
				MathHelper.LinearInterpolation(color1.G, color2.G, amount),
				MathHelper.LinearInterpolation(color1.B, color2.B, amount),
				MathHelper.LinearInterpolation(color1.A, color2.A, amount));
		}

		/// <summary>
		/// Multiplie's colors with a factor.
		/// </summary>
		/// <param name="value1">Source ColorF.</param>
		/// <param name="factor">Factor to multiply with.</param>
		/// <returns>Result of multiplication.</returns>
		public static ColorF Multiply(ColorF value1, float factor)
		{
			value1.R *= factor;
			value1.G *= factor;
			value1.B *= factor;
			value1.A *= factor;

			return value1;
		}

		/// <summary>
		/// Multiplie's colors with a factor.
		/// </summary>
		/// <param name="value1">Source ColorF.</param>
		/// <param name="factor">Factor to multiply with.</param>
		/// <param name="res">Color which is multiplied with a factor.</param>
		public static void Multiply(ref ColorF value1, float factor, out ColorF res)
		{
			res.R = value1.R * factor;
			res.G = value1.G * factor;
			res.B = value1.B * factor;
			res.A = value1.A * factor;
		}

		/// <summary>
		/// Multiple's two colors.
		/// </summary>
		/// <param name="value1">Source ColorF.</param>
		/// <param name="value2">ColorF to multiply with.</param>
		/// <param name="res">Color which is result of muliplication.</param>
		public static void Multiply(ref ColorF value1, ref ColorF value2, out ColorF res)
		{
			res.R = value1.R * value2.R;
			res.G = value1.G * value2.G;
			res.B = value1.B * value2.B;
			res.A = value1.A * value2.A;
		}


		/// <summary>
		/// Divides the color with a scalar. Returns color as result.
		/// </summary>
		/// <param name="value1">Source ColorF.</param>
		/// <param name="factor">Factor to divide color with.</param>
		/// <returns>Divided color.</returns>
		public static ColorF Divide(ColorF value1, float factor)
		{
			value1.R /= factor;
			value1.G /= factor;
			value1.B /= factor;
			value1.A /= factor;
			return value1;
		}

		/// <summary>
		/// Divides the color with a scalar. Returns color as result.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="factor">Factor to divide color with.</param>
		/// <param name="res">Divided color.</param>
		public static void Divide(ref ColorF value1, float factor, out ColorF res)
		{
			res.R = value1.R / factor;
			res.G = value1.G / factor;
			res.B = value1.B / factor;
			res.A = value1.A / factor;
		}

		/// <summary>
		/// Sums two colors.
		/// </summary>
		/// <param name="value1">Source ColorF.</param>
		/// <param name="value2">ColorF to sum with.</param>
		/// <returns>Sum of two colors.</returns>
		public static ColorF Add(ColorF value1, ColorF value2)
		{
			value1.R += value2.R;
			value1.G += value2.G;
			value1.B += value2.B;
			value1.A += value2.A;
			return value1;
		}

		/// <summary>
		/// Sums two colors.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to sum with.</param>
		/// <param name="res">Sum of two colors.</param>
		public static void Add(ref ColorF value1, ref ColorF value2, out ColorF res)
		{
			res.R = value1.R + value2.R;
			res.G = value1.G + value2.G;
			res.B = value1.B + value2.B;
			res.A = value1.A + value2.A;
		}

		/// <summary>
		/// Subtracts a color by another color.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to subtract with.</param>
		/// <param name="res">Color which is subtraction of color components.</param>
		public static void Sub(ref ColorF value1, ref ColorF value2, out ColorF res)
		{
			res.R = value1.R - value2.R;
			res.G = value1.G - value2.G;
			res.B = value1.B - value2.B;
			res.A = value1.A - value2.A;
		}

		/// <summary>
		/// Multiplies two color value's.
		/// </summary>
		/// <param name="value1">Source ColorF.</param>
		/// <param name="value2">ColorF to multiply with.</param>
		/// <returns>Result of the multiplication.</returns>
		public static ColorF operator *(ColorF value1, ColorF value2)
		{
			ColorF c;
			Multiply(ref value1, ref value2, out c);
			return c;
		}

		/// <summary>
		/// Computes the sum of two color value's.
		/// </summary>
		/// <param name="value1">Source ColorF.</param>
		/// <param name="value2">ColorF to sum with.</param>
		/// <returns>Result of the sum.</returns>
		public static ColorF operator +(ColorF value1, ColorF value2)
		{
			ColorF c;
			Add(ref value1, ref value2, out c);
			return c;
		}

		/// <summary>
		/// Debug info.
		/// </summary>
		/// <returns>Debug info.</returns>
		public override string ToString()
		{
			return string.Format("R: {0}, G: {1}, B: {2}, A: {3}", R, G, B, A);
		}
	}
}
