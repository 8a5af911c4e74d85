namespace Evtero
{
	/// <summary>
	/// The rectangle's size in the method form that callers of the node layer write (<c>BoundingRect.Size()</c>),
	/// beside <see cref="Rectangle.Position"/>.
	/// </summary>
	public static class RectangleSizeExtensions
	{
		public static Size Size(this Rectangle rect)
		{
			return new Size(rect.Width, rect.Height);
		}
	}
}
