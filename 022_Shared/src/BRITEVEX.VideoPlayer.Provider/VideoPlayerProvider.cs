/*
 * Creates a new adaptive or regular player on each call, binding it to the game and the given
 * texture limits and reading init timing from settings at call time. Adaptive players take only
 * MaxInitTime; regular players also take CheckInitFrequency as their polling interval. The caller
 * owns each returned player.
 */
using Evtero;
using BRITEVEX.VideoPlayer.Settings;
using BRITEVEX.VideoPlayer.View.Adaptive;
using BRITEVEX.VideoPlayer.View.Regular;

namespace BRITEVEX.VideoPlayer.Provider
{
    public class VideoPlayerProvider : IVideoPlayerProvider
    {
        private readonly Game _game;
        private readonly IVideoPlayerSettings _settings;

        public VideoPlayerProvider(Game game, IVideoPlayerSettings settings)
        {
            _game = game;
            _settings = settings;
        }

        public IAdaptiveVideoPlayer GetAdaptiveVideoPlayer(Size textureLimits)
            => new AdaptiveVideoPlayer(_game,
                                       textureLimits,
                                       _settings.MaxInitTime);

        public IRegularVideoPlayer GetRegularVideoPlayer(Size textureLimits)
            => new RegularVideoPlayer(_game,
                                      textureLimits,
                                      _settings.MaxInitTime,
                                      _settings.CheckInitFrequency);
    }
}
