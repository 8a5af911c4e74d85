/*
 * Node that holds a TextureRenderer for callers to configure. When the node is disposed, it sets
 * the renderer's texture to null.
 */
using TextureRenderer = Evtero.Renderers.TextureRenderer;

namespace Evtero.Scene.V3
{
	public class TextureRendererNode : AbstractNode
	{
		private readonly TextureRenderer _textureRenderer = new TextureRenderer();

		public TextureRendererNode(Game game) : base(game)
		{
		}

		public TextureRenderer TextureRenderer
		{
			get { return _textureRenderer; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_textureRenderer.Texture = null;
			base.Dispose(disposing);
		}
	}
}
