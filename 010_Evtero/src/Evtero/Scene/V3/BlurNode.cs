using Evtero.Models;
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
	/// <summary>
	/// A V3 node that blurs a texture (its Renderer's Texture) when it updates and the renderer is due (Dirty, or
	/// Dynamic mode); whoever shows the result takes it from the renderer's TextureReady. It draws nothing itself.
	/// </summary>
	public class BlurNode : AbstractNode
	{
		public BlurNode(Game game) : base(game)
		{
			Renderer = new BlurTextureRenderer(game.RenderSupport, game.GraphicsDevice);
		}

		public BlurTextureRenderer Renderer { get; private set; }

		public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
		{
			base.Update(time, transformModel, customModels);
			Renderer.Render();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Renderer.Dispose();
			base.Dispose(disposing);
		}
	}
}
