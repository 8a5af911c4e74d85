/*
 * A node that owns a BlurTextureRenderer. It renders on every update after the transform refresh
 * and is disposed together with the node.
 */
using Evtero.Models;
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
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
