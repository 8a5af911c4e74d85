using Evtero;
using BRITEVEX.VideoPlayer.View;
using BRITEVEX.VideoPlayer.View.Adaptive;
using BRITEVEX.VideoPlayer.View.Regular;

namespace BRITEVEX.VideoPlayer.Provider
{
    // Hands out new video players of each kind, their textures within the given bounds.
    public interface IVideoPlayerProvider
    {
        IAdaptiveVideoPlayer GetAdaptiveVideoPlayer(Size textureLimits);

        IRegularVideoPlayer GetRegularVideoPlayer(Size textureLimits);
    }
}
