/*
 * Shows video from a VideoPlayerComponent. The component is opened when the node initializes. Each
 * visible Draw pulls a frame from the component's current player, puts that frame's texture in the
 * renderer and draws it with the node's world transform and color. Disposal clears the texture
 * before disposing the component.
 */
using Evtero.Graphics;
using Evtero.Video;
using TextureRenderer = Evtero.Renderers.TextureRenderer;

namespace Evtero.Scene.V3
{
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
			// A missing player or a missing frame leaves the renderer with a null texture for this
			// draw.
			var frame = player == null ? null : player.GetFrame();
			_textureRenderer.Texture = frame == null ? null : frame.Texture;
			var world = TransformModel.WorldTransform;
			_textureRenderer.Draw(world.Position, TransformModel.Origin, world.Transform, TransformModel.WorldColor, renderContext.BatchStateManager);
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
