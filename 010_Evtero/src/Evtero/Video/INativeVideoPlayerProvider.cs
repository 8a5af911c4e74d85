/*
 * Factory for IVideoPlayer instances, obtained from a platform media provider.
 */
namespace Evtero.Video
{
	public interface INativeVideoPlayerProvider
	{
		IVideoPlayer CreatePlayer();
	}
}
