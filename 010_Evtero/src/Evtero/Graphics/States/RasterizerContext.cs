namespace Evtero.Graphics.States
{
	/// <summary>
	/// A rasterizer state together with the viewport drawing goes to (RenderSupport.DefaultRasterizerContext puts the
	/// viewport on the graphics device), and the scissor rectangle a scissor-testing state clips to (a sprite batch drawn with
	/// the context in its SpriteBatchStates puts it on the device).
	/// </summary>
	public class RasterizerContext
	{
		public RasterizerContext(RasterizerState state)
		{
			State = state;
		}

		public RasterizerState State { get; private set; }

		public ViewPort ViewPort { get; set; }

		/// <summary>The screen rectangle drawing is clipped to while the state's scissor test is on.</summary>
		public Rectangle Scissor { get; set; }
	}
}
