using Evtero.Graphics;

namespace Evtero
{
	/// <summary>
	/// The graphics device with the shared render states and programs the renderers draw with.
	/// </summary>
	public class RenderSupport
	{
		public RenderSupport(IGraphicsDevice device)
		{
			GraphicsDevice = device;
			BlendStatesManager = new BlendStatesManager(device);
			SamplerStatesManager = new SamplerStatesManager(device);
			RasterizerStatesManager = new RasterizerStatesManager(device);
			StencilStatesManager = new StencilStatesManager(device);
			ProgramManager = new ProgramManager(device);
			TextureManager = new TextureManager(device);
		}

		public IGraphicsDevice GraphicsDevice { get; private set; }

		public BlendStatesManager BlendStatesManager { get; private set; }

		public SamplerStatesManager SamplerStatesManager { get; private set; }

		public RasterizerStatesManager RasterizerStatesManager { get; private set; }

		public StencilStatesManager StencilStatesManager { get; private set; }

		public ProgramManager ProgramManager { get; private set; }

		public TextureManager TextureManager { get; private set; }
	}
}
