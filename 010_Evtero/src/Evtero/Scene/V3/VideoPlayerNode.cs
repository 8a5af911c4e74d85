using Evtero.Graphics;
using Evtero.Video;
using TextureRenderer = Evtero.Renderers.TextureRenderer;

namespace Evtero.Scene.V3
{
	/// <summary>
	/// A V3 leaf node showing streamed video through the platform's native player (PlayerComponent). Initializing
	/// opens the component's source; when drawn, the player's latest frame goes to the node's TextureRenderer,
	/// whose Size the owner sets to the size the video is shown at. Disposing lets the native player go.
	/// </summary>
	public class VideoPlayerNode : AbstractNode
	{
		private readonly VideoPlayerComponent _playerComponent;

		private readonly TextureRenderer _textureRenderer = new TextureRenderer();

		public VideoPlayerNode(Game game) : base(game)
		{
			_playerComponent = new VideoPlayerComponent(game.Platform);
		}

		public VideoPlayerComponent PlayerComponent
		{
			get { return _playerComponent; }
		}

		public TextureRenderer TextureRenderer
		{
			get { return _textureRenderer; }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_playerComponent.Open();
		}

		public override void Draw(RenderContext renderContext)
		{
			if (!Visible)
				return;
			var player = _playerComponent.Player;
			var frame = player == null ? null : player.GetFrame();
			_textureRenderer.Texture = frame == null ? null : frame.Texture;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_textureRenderer.Texture = null;
				_playerComponent.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
