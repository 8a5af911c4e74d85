/*
 * Float width and height pair whose equality and zero test compare exact values.
 */
using System;

namespace Evtero
{
	public struct SizeF : IEquatable<SizeF>
	{
		public static readonly SizeF Empty = new SizeF();

		public float Width;
		public float Height;

		public SizeF(float width, float height)
		{
			this.Width = width;
			this.Height = height;
		}

		public bool IsZero
		{
			// Exact comparison: a size of (0.0001, 0) is not zero.
			get { return Width == 0 && Height == 0; }
		}

		public override string ToString()
		{
			return String.Format("SizeF (Width: {0}, Height: {1})", Width, Height);
		}

		public bool Equals(SizeF other)
		{
			return Width == other.Width && Height == other.Height;
		}

		public override bool Equals(object obj)
		{
			return obj is SizeF && Equals((SizeF)obj);
		}

		public override int GetHashCode()
		{
			return Width.GetHashCode() * 397 ^ Height.GetHashCode();
		}
	}
}
