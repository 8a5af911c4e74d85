/*
 * Video player variant initialized from an IVideoStreamProvider; stopToken cancels it, and the
 * outcome is returned as a VideoPlayerInitResult.
 */
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.VideoPlayer.Provider;

namespace BRITEVEX.VideoPlayer.View.Regular
{
    public interface IRegularVideoPlayer : IVideoPlayer
    {
        Task<VideoPlayerInitResult> InitializeContentAsync(IVideoStreamProvider streamProvider, CancellationToken stopToken = default);
    }
}
