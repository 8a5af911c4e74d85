using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.VideoPlayer.View.Adaptive
{
    // A video player fed by an adaptive bitrate stream, read from its address (the factory tries it first).
    public interface IAdaptiveVideoPlayer : IVideoPlayer
    {
        Task<VideoPlayerInitResult> InitializeContentAsync(string url, CancellationToken stopToken = default);
    }
}
