/*
 * Video player variant whose content is initialized from a URL, with the outcome reported as a
 * VideoPlayerInitResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.VideoPlayer.View.Adaptive
{
    public interface IAdaptiveVideoPlayer : IVideoPlayer
    {
        Task<VideoPlayerInitResult> InitializeContentAsync(string url, CancellationToken stopToken = default);
    }
}
