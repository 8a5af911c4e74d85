/*
 * Integer width and height pair with a zero test, interpolation, component-wise addition and three
 * text forms chosen by a format code.
 */
using System;

namespace Evtero
{
	public struct Size : IEquatable<Size>, IFormattable
	{
		public static readonly Size Empty = new Size();

		public int Width;
		public int Height;

		public Size(int width, int height)
		{
			this.Width = width;
			this.Height = height;
		}
		
		public bool IsZero
		{
			get
			{
				// True only when both dimensions are zero, so (0, 5) does not count as zero.
				return Width == 0 && Height == 0;
			}
		}

		public bool IsValueZero
		{
			get { return IsZero; }
		}

		public static void ToSizeF(ref Size size, out SizeF sizeF)
		{
			sizeF = new SizeF(size.Width, size.Height);
		}

		public static Size LinearInterpolation(Size size1, Size size2, float amount)
		{
			return new Size(MathHelper.LinearInterpolation(size1.Width, size2.Width, amount),
						    MathHelper.LinearInterpolation(size1.Height, size2.Height, amount));
		}

		public static void LinearInterpolation(ref Size size1, ref Size size2, float amount,
											   out Size result)
		{
			result = new Size(MathHelper.LinearInterpolation(size1.Width, size2.Width, amount),
							  MathHelper.LinearInterpolation(size1.Height, size2.Height, amount));
		}

		/// <summary>
		/// Adds each dimension on the by-value copy, so neither operand changes: (2, 3) + (4, 5)
		/// gives (6, 8).
		/// </summary>
		public static Size operator +(Size value1, Size value2)
		{
			value1.Width += value2.Width;
			value1.Height += value2.Height;
			return value1;
		}

		public override string ToString()
		{
			return ToString("l", null);
		}

		public string ToString(string format)
		{
			return ToString(format, null);
		}

		/// <summary>
		/// "x" gives "640x480" and "s" gives "W: 640, H: 480". Any other code, null included, falls
		/// through to the long form, and formatProvider is not used.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			switch (format)
			{
			case "x":
				return String.Format("{0}x{1}", Width, Height);
			case "s": // Short
				return String.Format("W: {0}, H: {1}", Width, Height);
			default: // "l", Long and default
				return String.Format("Size (Width: {0}, Height: {1})", Width, Height);
			}
		}

		public bool Equals(Size other)
		{
			return Width == other.Width && Height == other.Height;
		}

	}
}
