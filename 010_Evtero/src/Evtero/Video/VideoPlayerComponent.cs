/*
 * Wraps a native IVideoPlayer from the platform's media provider and opens it lazily: Open records
 * the request and opens only once a source is set, and changing the source after Open was
 * requested reopens the player with it. Player is null when the platform has no provider, and Open
 * then does nothing.
 */
using System;
using Evtero.Media;

namespace Evtero.Video
{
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

		public void Open()
		{
			_openRequested = true;
			if (_opened || Player == null || _sourceDescription == null)
				return;
			_opened = true;
			Player.Open(_sourceDescription);
		}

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
