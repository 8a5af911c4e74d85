/*
 * Builds a ready video player from factory parameters, preferring the adaptive bitrate source and
 * falling back to the regular stream source. CreateAsync picks the path. The two Try methods
 * create players through the provider and await their initialization. ValidateVideoPlayer then
 * either stores the player in the shared result object or disposes it. Initialization failures are
 * recorded in that result instead of being thrown, so callers check IsSuccess and then Exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.VideoPlayer.Provider;
using BRITEVEX.VideoPlayer.Settings;
using BRITEVEX.VideoPlayer.View;
using BRITEVEX.VideoPlayer.View.Adaptive;
using BRITEVEX.VideoPlayer.View.Regular;

namespace BRITEVEX.VideoPlayer.Factory
{
    public class VideoPlayerFactory : IVideoPlayerFactory
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("VideoPlayerFactory");

        private readonly IVideoPlayerProvider _videoPlayerProvider;
        private readonly IVideoPlayerSettings _settings;

        public VideoPlayerFactory(IVideoPlayerProvider videoPlayerProvider, IVideoPlayerSettings settings)
        {
            _videoPlayerProvider = videoPlayerProvider;
            _settings = settings;
        }

        public async Task<VideoPlayerFactoryResult> CreateAsync(VideoPlayerFactoryParameters factoryParameters,
                                                                CancellationToken stopToken = default)
        {
            var result = new VideoPlayerFactoryResult();

            if (factoryParameters != null)
            {
                // A successful adaptive player ends the call here. On any other outcome the
                // regular source is tried next if present, and a later regular success leaves the
                // adaptive attempt's Exception in the result.
                if (factoryParameters.HasAdaptiveVideoUrl)
                {
                    await TryGetAdaptiveVideoPlayer(factoryParameters, stopToken, result);
                    if (result.IsSuccess)
                        return result;
                }

                // Whatever the regular attempt yields is returned, so no further fallback happens
                // after it.
                if (factoryParameters.HasRegularVideoUrl)
                {
                    await TryGetRegularVideoPlayer(factoryParameters, stopToken, result);

                    return result;
                }
            }

            // Reached for null parameters, for parameters with neither source, and when the
            // adaptive attempt fails with no regular source; in that last case this message
            // replaces the adaptive failure's Exception.
            ExtendResultWithException(result, "Failed to create video player. VideoPlayerFactoryParameters is NULL or EMPTY.");
            return result;
        }

        private async Task TryGetAdaptiveVideoPlayer(VideoPlayerFactoryParameters parameters,
                                                     CancellationToken stopToken,
                                                     VideoPlayerFactoryResult result)
        {
            var url = parameters.AdaptiveVideoUrl;

            IAdaptiveVideoPlayer adaptiveBitRateVideoPlayer = null;

            // The loop runs one attempt plus RetriesAfterInitErrorAmount retries, and retries only
            // on Failed. With the default of 1: attempt 1 fails, 1 <= 1 passes and attemptNumber
            // becomes 2; attempt 2 fails, and 2 <= 1 ends the loop. Overtime, Canceled and
            // Successful stop it at once.
            var attemptNumber = 1;
            VideoPlayerInitResult initResult;
            do
            {
                Log.Info($"Start adaptive bitrate video player initialization {url}, attempt {attemptNumber}");

                // The player from a failed attempt is disposed before a fresh one is requested;
                // the last one is left for ValidateVideoPlayer to keep or dispose.
                adaptiveBitRateVideoPlayer?.Dispose();
                adaptiveBitRateVideoPlayer = _videoPlayerProvider.GetAdaptiveVideoPlayer(parameters.VideoTextureLimitationBounds);
                initResult = await adaptiveBitRateVideoPlayer.InitializeContentAsync(url, stopToken);
                if (initResult != VideoPlayerInitResult.Failed)
                {
                    break;
                }
            } while (attemptNumber++ <= _settings.RetriesAfterInitErrorAmount);

            ValidateVideoPlayer(
                adaptiveBitRateVideoPlayer, initResult, result, url
            );
        }

        private async Task TryGetRegularVideoPlayer(VideoPlayerFactoryParameters parameters,
                                                    CancellationToken stopToken,
                                                    VideoPlayerFactoryResult factoryResult)
        {
            var streamProvider = parameters.RegularVideoStreamProvider;

            Log.Info($"Start buffered stream video player initialization {streamProvider.VideoUrl}");

            var streamingVideoPlayer = _videoPlayerProvider.GetRegularVideoPlayer(parameters.VideoTextureLimitationBounds);

            VideoPlayerInitResult result = await streamingVideoPlayer.InitializeContentAsync(streamProvider, stopToken);

            ValidateVideoPlayer(streamingVideoPlayer, result, factoryResult, streamProvider.VideoUrl);
        }

        /// <summary>
        /// Hands the player to the result only on Successful; every other outcome, including
        /// Canceled and any unlisted value, falls through to Dispose. Canceled sets no Exception,
        /// so the result can end with neither a player nor an exception.
        /// </summary>
        private static void ValidateVideoPlayer(IVideoPlayer videoPlayer,
                                                VideoPlayerInitResult initResult,
                                                VideoPlayerFactoryResult factoryResult,
                                                string url)
        {
            switch (initResult)
            {
                case VideoPlayerInitResult.Successful:
                    factoryResult.VideoPlayer = videoPlayer;
                    return;
                case VideoPlayerInitResult.Failed:
                case VideoPlayerInitResult.Overtime:
                    ExtendResultWithException(factoryResult, $"Failed to create {videoPlayer} with url {url}");
                    break;
                case VideoPlayerInitResult.Canceled:
                    Log.Info($"{videoPlayer} initialization has been canceled. Video url {url}");
                    break;
            }

            videoPlayer.Dispose();
        }

        private static void ExtendResultWithException(VideoPlayerFactoryResult factoryResult, string exceptionMessage)
        {
            Log.Error(exceptionMessage);
            factoryResult.Exception = new Exception(exceptionMessage);
        }
    }
}
