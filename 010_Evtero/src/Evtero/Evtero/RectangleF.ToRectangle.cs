/*
 * Adds to RectangleF a constructor from an integer Rectangle and a static conversion back that
 * defers to RectangleExtensions.ToRectangle.
 */
using Evtero.Ext;

namespace Evtero
{
	public partial struct RectangleF
	{
		public RectangleF(Rectangle value) : this(value.X, value.Y, value.Width, value.Height)
		{
		}

		public static Rectangle ToRectangle(RectangleF value)
		{
			return RectangleExtensions.ToRectangle(value);
		}
	}
}
