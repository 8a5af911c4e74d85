namespace Evtero.Graphics.States
{
	/// <summary>
	/// What a rasterizer context is made of: whether the scissor test and the viewport apply, and the viewport.
	/// </summary>
	public struct RasterizerContextDescription
	{
		public bool ScissorTestEnable;
		public bool ViewPortEnable;
		public ViewPort ViewPort;
	}
}
