/*
 * Plain value holding the scissor and viewport switches plus a viewport.
 */
namespace Evtero.Graphics.States
{
	public struct RasterizerContextDescription
	{
		public bool ScissorTestEnable;
		public bool ViewPortEnable;
		public ViewPort ViewPort;
	}
}
