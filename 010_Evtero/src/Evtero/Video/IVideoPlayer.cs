/*
 * Contract for a player that opens a source, plays or pauses it, exposes volume, position and
 * frame bounds, and reports new frames, end of media and failures through events.
 */
using System;

namespace Evtero.Video
{
	public interface IVideoPlayer : IDisposable
	{
		event Action FrameAvailable;

		event Action MediaEnded;

		event Action<VideoPlayerError> MediaFailed;

		Size FrameBounds { get; set; }

		float Volume { get; set; }

		long PlaybackPosition { get; set; }

		void Open(VideoDataSourceDescription source);

		void Play();

		void Pause();

		VideoPlayerFrame GetFrame();
	}
}
