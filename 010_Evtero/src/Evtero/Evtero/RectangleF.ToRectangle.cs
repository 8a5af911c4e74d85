using Evtero.Ext;

namespace Evtero
{
	public partial struct RectangleF
	{
		/// <summary>The smallest whole-pixel rectangle holding the given one (the static form of RectangleExtensions.ToRectangle).</summary>
		public static Rectangle ToRectangle(RectangleF value)
		{
			return RectangleExtensions.ToRectangle(value);
		}
	}
}
