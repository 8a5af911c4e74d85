using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.VideoPlayer.Factory
{
    // Makes a ready video player from the parameters' video (adaptive first, else regular), or the failure.
    public interface IVideoPlayerFactory
    {
        Task<VideoPlayerFactoryResult> CreateAsync(VideoPlayerFactoryParameters factoryParameters,
                                                   CancellationToken stopToken = default);
    }
}
