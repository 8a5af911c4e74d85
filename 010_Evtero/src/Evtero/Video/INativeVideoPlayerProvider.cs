namespace Evtero.Video
{
	/// <summary>
	/// Makes the platform's native streamed-video players (IVideoPlayer). A platform that has such a player registers
	/// one in its media providers (MediaProviders.Of(platform).Register); where none is registered, streamed video is
	/// not supported (VideoPlayerComponent.Player is null).
	/// </summary>
	public interface INativeVideoPlayerProvider
	{
		IVideoPlayer CreatePlayer();
	}
}
