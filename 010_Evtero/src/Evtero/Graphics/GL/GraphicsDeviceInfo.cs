/*
 * Counters for draw calls and primitives plus the rendering API. Reset zeroes the counters and
 * leaves RenderingApi as it is.
 */
namespace Evtero.Graphics.GL
{
	public class GraphicsDeviceInfo
	{
		public int DrawCallsCount { get; set; }

		public int PrimitivesCount { get; set; }

		public RenderingApi RenderingApi { get; set; } = RenderingApi.OpenGLES2;

		public void Reset()
		{
			DrawCallsCount = 0;
			PrimitivesCount = 0;
		}
	}
}
