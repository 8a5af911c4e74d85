/*
 * Inputs for VideoPlayerFactory: either or both sources may be set after construction, while the
 * texture bounds are fixed by the constructor and passed to every player the factory requests.
 */
using Evtero;
using BRITEVEX.VideoPlayer.Provider;

namespace BRITEVEX.VideoPlayer.Factory
{
    public class VideoPlayerFactoryParameters
    {
        public IVideoStreamProvider RegularVideoStreamProvider;
        public string AdaptiveVideoUrl;

        public readonly Size VideoTextureLimitationBounds;

        public VideoPlayerFactoryParameters(Size videoTextureLimitationBounds)
        {
            VideoTextureLimitationBounds = videoTextureLimitationBounds;
        }

        public bool HasRegularVideoUrl => RegularVideoStreamProvider != null;

        public bool HasAdaptiveVideoUrl => !string.IsNullOrEmpty(AdaptiveVideoUrl);
    }
}
