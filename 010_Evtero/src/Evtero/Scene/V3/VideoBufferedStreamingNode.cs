/*
 * Plays video from a VideoBufferedStream. On initialize it asks the platform content provider for
 * a decoder over the stream and gives it to a VideoPlayer driven by the game's frame pulse. It
 * then sizes the texture renderer, and the bounding rectangle if that is empty, from the frame
 * size, and starts playback unless paused. Each visible Draw puts the player's current frame
 * texture into the renderer. Problems are reported through events: a missing source, a null
 * decoder or an empty decoder raises StreamEnded, and a decoder exception raises ExceptionOccured.
 * The player's Done raises LastFrameReached, plus StreamEnded once the stream reports its end.
 */
using System;
using Evtero.Ext;
using Evtero.Graphics;
using TextureRenderer = Evtero.Renderers.TextureRenderer;
using Evtero.Video;

namespace Evtero.Scene.V3
{
	public class VideoBufferedStreamingNode : AbstractNode
	{
		private readonly VideoPlayer _player;

		private readonly VideoBufferedStream _bufferedStream = new VideoBufferedStream();

		private readonly TextureRenderer _textureRenderer = new TextureRenderer();

		private bool _paused;

		private float _volume = 1f;

		/// <summary>
		/// Each event starts with an empty handler, so it can be invoked without a null check.
		/// </summary>
		public event Action LastFrameReached = () => { };

		public event Action StreamEnded = () => { };

		public event Action<Exception> ExceptionOccured = e => { };

		public VideoBufferedStreamingNode(Game game) : base(game)
		{
			_player = new VideoPlayer(game.Platform, game.FramePulse);
			_player.Done += OnPlayerDone;
		}

		public VideoBufferedStream BufferedStream
		{
			get { return _bufferedStream; }
		}

		public TextureRenderer TextureRenderer
		{
			get { return _textureRenderer; }
		}

		public VideoPlayer VideoPlayer
		{
			get { return _player; }
		}

		public bool IsDecoderInitialized
		{
			get { return _player.VideoDecoder != null; }
		}

		public VideoDescription VideoDescription
		{
			get
			{
				var decoder = _player.VideoDecoder;
				return decoder == null ? null : decoder.Description;
			}
		}

		public bool Loop
		{
			get { return _player.Loop; }
			set { _player.Loop = value; }
		}

		public bool Paused
		{
			get { return _paused; }
			set
			{
				if (_paused == value)
					return;
				_paused = value;
				// Before a decoder exists the flag is only stored; OnInitialize reads it later to
				// decide whether to call Start.
				if (!IsDecoderInitialized)
					return;
				if (value)
					_player.Stop();
				else
					_player.Resume();
			}
		}

		public float Volume
		{
			get { return _volume; }
			// Clamped to the range 0 to 1: 1.5 becomes 1 and -0.2 becomes 0.
			set { _volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			if (!_bufferedStream.HasSource)
			{
				StreamEnded();
				return;
			}

			IVideoDecoder decoder;
			try
			{
				decoder = Game.Platform.ContentProviderFactory.GetVideoDecoder(_bufferedStream);
			}
			catch (Exception e)
			{
				ExceptionOccured(e);
				return;
			}

			// A stream whose description reports zero frames is treated like a stream that has
			// already ended.
			if (decoder == null || decoder.Description.TotalFrames == 0)
			{
				decoder.DisposeIfNotNull();
				StreamEnded();
				return;
			}

			_player.VideoDecoder = decoder;
			var description = decoder.Description;
			_textureRenderer.Size = new Size((int)description.FrameWidth, (int)description.FrameHeight);
			// Replaced when either side is zero; for example, a 100x0 rectangle becomes the full
			// frame rectangle.
			if (BoundingRect.Width == 0 || BoundingRect.Height == 0)
				BoundingRect = new Rectangle(0, 0, (int)description.FrameWidth, (int)description.FrameHeight);
			if (_paused)
				return;
			_player.Start();
		}

		protected override void OnDeinitialize()
		{
			// The player is stopped before its decoder is removed, and the texture reference is
			// cleared with them.
			_player.Stop();
			_player.VideoDecoder = null;
			_textureRenderer.Texture = null;
			base.OnDeinitialize();
		}

		public override void Draw(RenderContext renderContext)
		{
			if (!Visible)
				return;
			var frame = _player.CurrentFrame;
			// The texture is assigned on every draw, so a missing frame sets it to null instead of
			// keeping the last frame.
			_textureRenderer.Texture = frame == null ? null : frame.FrameTexture;
			var world = TransformModel.WorldTransform;
			_textureRenderer.Draw(world.Position, TransformModel.Origin, world.Transform, TransformModel.WorldColor, renderContext.BatchStateManager);
		}

		private void OnPlayerDone()
		{
			LastFrameReached();
			if (_bufferedStream.EndReached)
				StreamEnded();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The Done handler is detached before the player is disposed.
				_player.Done -= OnPlayerDone;
				_player.Dispose();
				_bufferedStream.ReAssign(null);
			}
			base.Dispose(disposing);
		}
	}
}
