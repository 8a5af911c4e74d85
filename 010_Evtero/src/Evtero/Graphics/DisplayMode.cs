namespace Evtero.Graphics
{
	public struct DisplayMode
	{
		public DisplayMode(int width, int height, ScreenOrientation orientation, int stencilBits)
		{
			Width = width;
			Height = height;
			Orientation = orientation;
			StencilBits = stencilBits;
		}

		public int Width { get; private set; }

		public int Height { get; private set; }

		public ScreenOrientation Orientation { get; private set; }

		public int StencilBits { get; private set; }

		public Size Size
		{
			get { return new Size(Width, Height); }
		}
	}
}
