/*
 * Hands out adaptive or regular video players, each bounded by the given texture size limits.
 */
using Evtero;
using BRITEVEX.VideoPlayer.View.Adaptive;
using BRITEVEX.VideoPlayer.View.Regular;

namespace BRITEVEX.VideoPlayer.Provider
{
    public interface IVideoPlayerProvider
    {
        IAdaptiveVideoPlayer GetAdaptiveVideoPlayer(Size textureLimits);

        IRegularVideoPlayer GetRegularVideoPlayer(Size textureLimits);
    }
}
