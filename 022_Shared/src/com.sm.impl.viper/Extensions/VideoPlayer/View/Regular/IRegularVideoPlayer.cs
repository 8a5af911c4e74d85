using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.VideoPlayer.Provider;

namespace BRITEVEX.VideoPlayer.View.Regular
{
    // A video player fed by a whole video stream (the stream provider's), not an adaptive one.
    public interface IRegularVideoPlayer : IVideoPlayer
    {
        Task<VideoPlayerInitResult> InitializeContentAsync(IVideoStreamProvider streamProvider, CancellationToken stopToken = default);
    }
}
