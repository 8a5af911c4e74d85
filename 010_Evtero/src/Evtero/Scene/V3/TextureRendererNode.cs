using TextureRenderer = Evtero.Renderers.TextureRenderer;

namespace Evtero.Scene.V3
{
	/// <summary>
	/// A V3 leaf node showing a whole texture through its TextureRenderer (the texture, the box it is shown in, and
	/// how it is fitted and aligned there), which its owner sets, e.g. from a blur's or a render target's TextureReady.
	/// </summary>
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
