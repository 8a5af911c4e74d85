namespace Evtero.Graphics.GL
{
	/// <summary>
	/// Counters of the device's work in the current frame.
	/// </summary>
	public class GraphicsDeviceInfo
	{
		public int DrawCallsCount { get; set; }

		public int PrimitivesCount { get; set; }

		public void Reset()
		{
			DrawCallsCount = 0;
			PrimitivesCount = 0;
		}
	}
}
