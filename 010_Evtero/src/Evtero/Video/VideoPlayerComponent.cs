using System;
using Evtero.Media;

namespace Evtero.Video
{
	/// <summary>
	/// The player part of a VideoPlayerNode: the platform's native streamed-video player (null when the platform
	/// registers no INativeVideoPlayerProvider: streamed video is not supported there) and the source it plays.
	/// The source is opened when the node is initialized, and at once when it is changed after that.
	/// </summary>
	public class VideoPlayerComponent : IDisposable
	{
		private VideoDataSourceDescription _sourceDescription;

		private bool _opened;

		private bool _openRequested;

		public VideoPlayerComponent(IPlatform platform)
		{
			var provider = platform.GetMediaProvider<INativeVideoPlayerProvider>();
			Player = provider == null ? null : provider.CreatePlayer();
		}

		public IVideoPlayer Player { get; private set; }

		public VideoDataSourceDescription SourceDescription
		{
			get { return _sourceDescription; }
			set
			{
				if (_sourceDescription == value)
					return;
				_sourceDescription = value;
				if (_openRequested)
				{
					_opened = false;
					Open();
				}
			}
		}

		/// <summary>Hands the source to the player, once; nothing without a player or a source.</summary>
		public void Open()
		{
			_openRequested = true;
			if (_opened || Player == null || _sourceDescription == null)
				return;
			_opened = true;
			Player.Open(_sourceDescription);
		}

		/// <summary>The size a frame is drawn at: its picture's size in the texture.</summary>
		public void CalculateRenderSize(VideoPlayerFrame frame, out Size size)
		{
			if (frame == null)
				throw new ArgumentNullException(nameof(frame));
			size = new Size(frame.SourceRect.Width, frame.SourceRect.Height);
		}

		public void Dispose()
		{
			var player = Player;
			Player = null;
			_opened = false;
			_openRequested = false;
			if (player != null)
				player.Dispose();
		}
	}
}
