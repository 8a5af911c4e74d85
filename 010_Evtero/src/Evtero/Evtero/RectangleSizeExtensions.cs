/*
 * Extension returning a rectangle's width and height as a Size.
 */
namespace Evtero
{
	public static class RectangleSizeExtensions
	{
		public static Size Size(this Rectangle rect)
		{
			return new Size(rect.Width, rect.Height);
		}
	}
}
