using Evtero.Ext;

namespace Evtero
{
	public partial struct RectangleF
	{
		/// <summary>The same rectangle in floating point.</summary>
		public RectangleF(Rectangle value) : this(value.X, value.Y, value.Width, value.Height)
		{
		}

		/// <summary>The smallest whole-pixel rectangle holding the given one (the static form of RectangleExtensions.ToRectangle).</summary>
		public static Rectangle ToRectangle(RectangleF value)
		{
			return RectangleExtensions.ToRectangle(value);
		}
	}
}
