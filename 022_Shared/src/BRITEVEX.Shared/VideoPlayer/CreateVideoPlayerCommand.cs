/*
 * Builds a video player through the injected factory, sized to the game's current projection. The
 * factory gets the adaptive URL and, when a plain URL is given, a stream provider that downloads
 * that URL with the web loader. Execute keeps no state between calls apart from the three injected
 * services. Each call builds a new parameters object and, if needed, a new provider.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using BRITEVEX.VideoPlayer.Factory;
using BRITEVEX.VideoPlayer.Provider;

namespace BRITEVEX.Shared.VideoPlayer
{
    public class CreateVideoPlayerCommand
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("CreateVideoPlayerCommand");

        private readonly Game _game;
        private readonly IVideoPlayerFactory _videoPlayerFactory;
        private readonly IWebLoader _webLoader;

        public CreateVideoPlayerCommand(Game game, IVideoPlayerFactory videoPlayerFactory, IWebLoader webLoader)
        {
            _game = game;
            _videoPlayerFactory = videoPlayerFactory;
            _webLoader = webLoader;
        }

        public Task<VideoPlayerFactoryResult> Execute(IViewContext viewContext, CancellationToken stopToken,
                                                      string videoUrl, string adaptiveVideoUrl)
        {
            var projection = _game.GetCurrentProjection();
            // Projection width and height are truncated to int, so a 1280.7 by 720.2 projection
            // gives a 1280 by 720 player size.
            var parameters = new VideoPlayerFactoryParameters(new Size((int)projection.Width, (int)projection.Height))
            {
                // The adaptive URL is passed as is. A null or empty videoUrl leaves
                // RegularVideoStreamProvider null instead of creating a provider for an empty
                // address.
                AdaptiveVideoUrl = adaptiveVideoUrl,
                RegularVideoStreamProvider = string.IsNullOrEmpty(videoUrl) ? null : new WebVideoStreamProvider(_webLoader, videoUrl)
            };

            Log.Info($"Create video player: url {videoUrl}, adaptive url {adaptiveVideoUrl}");
            return _videoPlayerFactory.CreateAsync(parameters, stopToken);
        }

        private class WebVideoStreamProvider : IVideoStreamProvider
        {
            private readonly IWebLoader _webLoader;

            public WebVideoStreamProvider(IWebLoader webLoader, string videoUrl)
            {
                _webLoader = webLoader;
                VideoUrl = videoUrl;
            }

            public string VideoUrl { get; }

            /// <summary>
            /// Each call starts a new load of the same URL and uses the caller's token.
            /// </summary>
            public Task<Stream> GetVideoStream(CancellationToken stopToken)
            {
                return _webLoader.Load(VideoUrl, stopToken);
            }
        }
    }
}
