using System;
using System.Runtime.InteropServices;

namespace Evtero
{
	/// <summary>
	/// Represents a 32 bit Color, the channels ordered bottom to top in RGBA order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct Color : IEquatable<Color>
	{
		/// <summary>
		/// Completely transparent.
		/// </summary>
		public static readonly Color Transparent = new Color(0, 0, 0, 0);

		/// <summary>
		/// Black color.
		/// </summary>
		public static readonly Color Black = new Color(0, 0, 0);

		/// <summary>
		/// Red color.
		/// </summary>
		public static readonly Color Red = new Color(255, 0, 0);

		/// <summary>
		/// Green color.
		/// </summary>
		public static readonly Color Green = new Color(0, 255, 0);

		/// <summary>
		/// Blue color.
		/// </summary>
		public static readonly Color Blue = new Color(0, 0, 255);

		/// <summary>
		/// Yellow color.
		/// </summary>
		public static readonly Color Yellow = new Color(255, 255, 0);

		/// <summary>
		/// Color that is formed by combining Green and Blue colors.
		/// </summary>
		public static readonly Color Aqua = new Color(0, 255, 255);

		/// <summary>
		/// White color.
		/// </summary>
		public static readonly Color White = new Color(255, 255, 255);

		/// <summary>
		/// Color that is formed by combining Red and Blue colors.
		/// </summary>
		public static readonly Color Fuchsia = new Color(255, 0, 255);

		/// <summary>
		/// Contains 32 bit color data of RGBA order. 8 bits for each channel.
		/// </summary>
		public uint ARGB;

		/// <summary>
		/// Constructs color with direct 32 bit value.
		/// </summary>
		/// <param name="value">Source 32 bit value.</param>
		public Color(uint value)
		{
			ARGB = value;
		}

		/// <summary>
		/// Indicates whether the current color is equal to another color.
		/// </summary>
		/// <param name="other">An color to compare with this color.</param>
		/// <returns>true if the current color is equal to the other parameter; otherwise, false.</returns>
		public bool Equals(Color other)
		{
			return ARGB == other.ARGB;
		}

		/// <summary>
		/// Returns color tha are result of linear interpolation of specified colors.
		/// Passed value must be in range [0..1].
		/// </summary>
		/// <param name="color1">Source color.</param>
		/// <param name="color2">Destination color.</param>
		/// <param name="amount">Value between 0 and 1 indicating the weight of second source color component.</param>
		/// <returns>Color that is result of linear interpolation of specified colors.</returns>
		public static Color LinearInterpolation(Color color1, Color color2, float amount)
		{
			return new Color(
				(byte)MathHelper.LinearInterpolation(color1.R, color2.R, amount),
				(byte)MathHelper.LinearInterpolation(color1.G, color2.G, amount),
				(byte)MathHelper.LinearInterpolation(color1.B, color2.B, amount),
				(byte)MathHelper.LinearInterpolation(color1.A, color2.A, amount));
		}

		/// <summary>
		/// Constructs color from ColorF color.
		/// </summary>
		/// <param name="color"></param>
		public Color(ColorF color)
			: this((byte)MathHelper.Clamp(color.R * 255, 0, 255),
				  (byte)MathHelper.Clamp(color.G * 255, 0, 255),
				  (byte)MathHelper.Clamp(color.B * 255, 0, 255),
				  (byte)MathHelper.Clamp(color.A * 255, 0, 255)) { }

		public Color(float r, float g, float b, float a)
			: this(new ColorF(r, g, b, a)) { }

		/// <summary>
		/// Constructs color from 8 bit per channel values.
		/// </summary>
		/// <param name="r">Red channel value.</param>
		/// <param name="g">Green channel value.</param>
		/// <param name="b">Blue channel value.</param>
		/// <param name="a">Alpha channel value</param>
		public Color(byte r, byte g, byte b, byte a)
		{
			ARGB = PackColor(r, g, b, a);
		}


		/// <summary>
		/// Constructs color from red, green, blue with alpha set 255.
		/// </summary>
		/// <param name="r">Red channel value.</param>
		/// <param name="g">Green channel value.</param>
		/// <param name="b">Blue channel value.</param>
		public Color(byte r, byte g, byte b)
		{
			ARGB = PackColor(r, g, b, 255);
		}

		/// <summary>
		/// Constructs 32 bit uint value from 8 bit per channel values.
		/// </summary>
		/// <param name="R"></param>
		/// <param name="G"></param>
		/// <param name="B"></param>
		/// <param name="A"></param>
		/// <returns>Constructed 32 bit packed color.</returns>
		public static uint PackColor(byte R, byte G, byte B, byte A)
		{
			uint color = R;
			color |= (uint)G << 8;
			color |= (uint)B << 16;
			color |= (uint)A << 24;
			return color;
		}

		/// <summary>
		/// Gets or sets the red component.
		/// </summary>
		public byte R
		{
			get { return (byte)(ARGB & 0xFF); }
			set
			{
				ARGB &= 0xFFFFFF00;
				ARGB |= value;
			}
		}

		/// <summary>
		/// Gets or sets the green component.
		/// </summary>
		public byte G
		{
			get { return (byte)((ARGB >> 8) & 0xFF); }
			set
			{
				ARGB &= 0xFFFF00FF;
				ARGB |= (uint)value << 8;
			}
		}

		/// <summary>
		/// Gets or sets the blue component.
		/// </summary>
		public byte B
		{
			get { return (byte)((ARGB >> 16) & 0xFF); }
			set
			{
				ARGB &= 0xFF00FFFF;
				ARGB |= (uint)value << 16;
			}
		}

		/// <summary>
		/// Gets or sets the alpha component.
		/// </summary>
		public byte A
		{
			get { return (byte)((ARGB >> 24) & 0xFF); }
			set
			{
				ARGB &= 0x00FFFFFF;
				ARGB |= (uint)value << 24;
			}
		}

		/// <summary>
		/// Multiplies two colors.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to multiply with.</param>
		/// <param name="result">Result of muliplication.</param>
		public static void Multiply(ref Color value1, ref Color value2, out Color result)
		{
			result.ARGB = PackColor((byte)((value1.R * value2.R * 0x102) >> 16),
				(byte)((value1.G * value2.G * 0x102) >> 16),
				(byte)((value1.B * value2.B * 0x102) >> 16),
				(byte)((value1.A * value2.A * 0x102) >> 16));
		}

		/// <summary>
		/// Multiplies two colors.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to multiply with.</param>
		/// <returns>Result of multiplication.</returns>
		public static Color Multiply(Color value1, Color value2)
		{
			value1.ARGB = PackColor((byte)((value1.R * value2.R * 0x102) >> 16),
				(byte)((value1.G * value2.G * 0x102) >> 16),
				(byte)((value1.B * value2.B * 0x102) >> 16),
				(byte)((value1.A * value2.A * 0x102) >> 16));

			return value1;
		}

		/// <summary>
		/// Multiplies color by a factor.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="factor">Factor to multiply with.</param>
		/// <returns>Result of multiplication.</returns>
		public static Color Multiply(Color value1, float factor)
		{
			value1.ARGB = PackColor((byte)Math.Min(value1.R * factor, 0xFF),
				(byte)Math.Min(value1.G * factor, 0xFF),
				(byte)Math.Min(value1.B * factor, 0xFF),
				(byte)Math.Min(value1.A * factor, 0xFF));

			return value1;
		}

		/// <summary>
		/// Multiplies color by a factor.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="factor">Factor to multiply with.</param>
		/// <param name="res">Result of multiplication.</param>
		public static void Multiply(ref Color value1, float factor, out Color res)
		{
			res.ARGB = PackColor((byte)Math.Min(value1.R * factor, 0xFF),
				(byte)Math.Min(value1.G * factor, 0xFF),
				(byte)Math.Min(value1.B * factor, 0xFF),
				(byte)Math.Min(value1.A * factor, 0xFF));
		}

		/// <summary>
		/// Divides color by a factor.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="factor">Factor to divide with.</param>
		/// <returns>Divided color.</returns>
		public static Color Divide(Color value1, float factor)
		{
			value1.ARGB = PackColor((byte)((value1.R / factor)),
				(byte)((value1.G / factor)),
				(byte)((value1.B / factor)),
				(byte)((value1.A / factor)));
			return value1;
		}

		/// <summary>
		/// Divides color by a factor.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="factor">Factor to divide with.</param>
		/// <param name="res">Divided color.</param>
		public static void Divide(ref Color value1, float factor, out Color res)
		{
			res.ARGB = PackColor((byte)((value1.R / factor)),
				(byte)((value1.G / factor)),
				(byte)((value1.B / factor)),
				(byte)((value1.A / factor)));
		}

		/// <summary>
		/// Sums two colors.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to sum with.</param>
		/// <returns>Color which is sum of color components.</returns>
		public static Color Add(Color value1, Color value2)
		{
			value1.ARGB = PackColor((byte)Math.Min(value1.R + value2.R, 0xFF),
				(byte)Math.Min(value1.G + value2.G, 0xFF),
				(byte)Math.Min(value1.B + value2.B, 0xFF),
				(byte)Math.Min(value1.A + value2.A, 0xFF));
			return value1;
		}

		/// <summary>
		/// Sums two colors.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to sum with.</param>
		/// <param name="res">Color which is sum of color components.</param>
		public static void Add(ref Color value1, ref Color value2, out Color res)
		{
			res.ARGB = PackColor((byte)Math.Min(value1.R + value2.R, 0xFF),
				(byte)Math.Min(value1.G + value2.G, 0xFF),
				(byte)Math.Min(value1.B + value2.B, 0xFF),
				(byte)Math.Min(value1.A + value2.A, 0xFF));
		}

		/// <summary>
		/// Subtracts the color by another color.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to subtract by.</param>
		/// <returns>Color which is subtraction of color components.</returns>
		public static Color Sub(Color value1, Color value2)
		{
			value1.ARGB = PackColor((byte)Math.Max(value1.R - value2.R, 0),
				(byte)Math.Max(value1.G - value2.G, 0),
				(byte)Math.Max(value1.B - value2.B, 0),
				(byte)Math.Max(value1.A - value2.A, 0));
			return value1;
		}

		/// <summary>
		/// Subtracts a color from another color.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to subtract with.</param>
		/// <param name="res">Color which is subtraction of color components.</param>
		public static void Sub(ref Color value1, ref Color value2, out Color res)
		{
			res.ARGB = PackColor((byte)Math.Max(value1.R - value2.R, 0),
				(byte)Math.Max(value1.G - value2.G, 0),
				(byte)Math.Max(value1.B - value2.B, 0),
				(byte)Math.Max(value1.A - value2.A, 0));
		}

		/// <summary>
		/// Multiplies two color values.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to multiply with.</param>
		/// <returns>Result of multiplication.</returns>
		public static Color operator *(Color value1, Color value2)
		{
			value1.ARGB = PackColor((byte)((value1.R * value2.R * 0x102) >> 16),
				(byte)((value1.G * value2.G * 0x102) >> 16),
				(byte)((value1.B * value2.B * 0x102) >> 16),
				(byte)((value1.A * value2.A * 0x102) >> 16));
			return value1;
		}

		/// <summary>
		/// Computes the sum of two color values.
		/// </summary>
		/// <param name="value1">Source color.</param>
		/// <param name="value2">Color to sum with.</param>
		/// <returns>Result of sum.</returns>
		public static Color operator +(Color value1, Color value2)
		{
			value1.ARGB = PackColor((byte)Math.Min(value1.R + value2.R, 0xFF),
				(byte)Math.Min(value1.G + value2.G, 0xFF),
				(byte)Math.Min(value1.B + value2.B, 0xFF),
				(byte)Math.Min(value1.A + value2.A, 0xFF));
			return value1;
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
