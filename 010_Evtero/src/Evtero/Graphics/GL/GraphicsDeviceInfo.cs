namespace Evtero.Graphics.GL
{
	/// <summary>
	/// Counters of the device's work in the current frame.
	/// </summary>
	public class GraphicsDeviceInfo
	{
		public int DrawCallsCount { get; set; }

		public int PrimitivesCount { get; set; }

		// The API the device renders through: the built device (OpenGL20GraphicsDevice) is OpenGL ES 2.
		public RenderingApi RenderingApi { get; set; } = RenderingApi.OpenGLES2;

		public void Reset()
		{
			DrawCallsCount = 0;
			PrimitivesCount = 0;
		}
	}
}
