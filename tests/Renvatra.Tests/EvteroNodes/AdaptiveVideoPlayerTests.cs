/*
 * Asks the video player provider for an adaptive player on a game with no platform player behind
 * it. The test checks that initialization fails and reports the reason through the error event,
 * not only through the result.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.VideoPlayer.Provider;
using BRITEVEX.VideoPlayer.Settings;
using BRITEVEX.VideoPlayer.View;
using Xunit;

namespace Renvatra.Tests.EvteroNodes
{
    public class AdaptiveVideoPlayerTests
    {
        [Fact]
        public async Task Without_a_native_player_provider_the_adaptive_player_reports_not_supported_through_its_error_event()
        {
            var test = new NodeTestGame();
            var provider = new VideoPlayerProvider(test.Game, new VideoPlayerSettingsDefault());
            using (var player = provider.GetAdaptiveVideoPlayer(new Size(1280, 720)))
            {
                Exception error = null;
                player.OnExceptionOccured += e => error = e;

                // The attempt ends with a result rather than an exception, so the test reads both
                // the result and the event.
                var result = await player.InitializeContentAsync("http://127.0.0.1/promo/master.m3u8");

                Assert.Equal(VideoPlayerInitResult.Failed, result);
                // The error was set before the await returned, so the event is raised during
                // initialization.
                Assert.Contains("not supported", error.Message);
            }
        }
    }
}
