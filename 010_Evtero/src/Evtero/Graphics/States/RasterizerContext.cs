namespace Evtero.Graphics.States
{
	/// <summary>
	/// A rasterizer state together with the viewport drawing goes to (RenderSupport.DefaultRasterizerContext puts the
	/// viewport on the graphics device).
	/// </summary>
	public class RasterizerContext
	{
		public RasterizerContext(RasterizerState state)
		{
			State = state;
		}

		public RasterizerState State { get; private set; }

		public ViewPort ViewPort { get; set; }
	}
}
