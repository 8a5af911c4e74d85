/*
 * Pairs a fixed rasterizer state with a settable viewport and scissor rectangle.
 */
namespace Evtero.Graphics.States
{
	public class RasterizerContext
	{
		public RasterizerContext(RasterizerState state)
		{
			State = state;
		}

		public RasterizerState State { get; private set; }

		public ViewPort ViewPort { get; set; }

		public Rectangle Scissor { get; set; }
	}
}
