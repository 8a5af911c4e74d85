using System;

namespace Evtero.Video
{
	/// <summary>
	/// The platform's own player of streamed (adaptive bitrate) video, as a device offers it: it opens a source,
	/// decodes its frames into a texture within FrameBounds, and tells when a frame is ready (FrameAvailable), when
	/// the video has played to its end (MediaEnded) and when it failed (MediaFailed). Its events may come from the
	/// player's own thread. A platform that has one registers an INativeVideoPlayerProvider.
	/// </summary>
	public interface IVideoPlayer : IDisposable
	{
		event Action FrameAvailable;

		event Action MediaEnded;

		event Action<VideoPlayerError> MediaFailed;

		/// <summary>The largest frame the player decodes into (a bigger video is scaled down to it).</summary>
		Size FrameBounds { get; set; }

		/// <summary>The sound level, 0 (silent) to 1.</summary>
		float Volume { get; set; }

		/// <summary>Where the playing is, in milliseconds from the video's start; setting it seeks.</summary>
		long PlaybackPosition { get; set; }

		/// <summary>Starts loading the source; FrameAvailable follows when its first frame is decoded.</summary>
		void Open(VideoDataSourceDescription source);

		void Play();

		void Pause();

		/// <summary>The frame decoded last; null while there is none.</summary>
		VideoPlayerFrame GetFrame();
	}
}
