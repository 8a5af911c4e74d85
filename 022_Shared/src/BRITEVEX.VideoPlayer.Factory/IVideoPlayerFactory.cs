/*
 * Creates a video player asynchronously from factory parameters; the stop token defaults to none.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.VideoPlayer.Factory
{
    public interface IVideoPlayerFactory
    {
        Task<VideoPlayerFactoryResult> CreateAsync(VideoPlayerFactoryParameters factoryParameters,
                                                   CancellationToken stopToken = default);
    }
}
