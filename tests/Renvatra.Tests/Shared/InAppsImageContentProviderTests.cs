/*
 * Resolves InAppsProvider from a container set up by InAppsModule, a single-instance repository
 * and a hand-driven image loader, inside a lifetime scope tagged "Authenticated". The test
 * completes the loader's download itself. It then checks that a second request for the same poll
 * is served at once until Clear, and that the video in-app, whose data has a url but no
 * background, gets null content.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.CompositionModules;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.InApp.Providers;
using Newtonsoft.Json;
using Renvatra.Tests.EvteroNodes;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Shared
{
    // An in-app's image as InAppsModule joins it: the provider's content provider downloads the model's url (a poll's background).
    public class InAppsImageContentProviderTests
    {
        [Fact]
        public async Task A_poll_in_app_gets_its_background_image_kept_until_clear_and_a_video_in_app_gets_none()
        {
            var loader = new HandWebImageLoader();
            var builder = new ContainerBuilder();
            new InAppsModule().Register(builder);
            builder.RegisterType<UserMessagesRepository>().As<IUserMessagesRepository>().SingleInstance();
            builder.RegisterInstance(loader).As<IWebImageLoader>();
            var provider = builder.Build().BeginLifetimeScope("Authenticated").Resolve<InAppsProvider>();

            var poll = JsonConvert.DeserializeObject<UserMessageModel>(
                "{\"id\":5,\"contentType\":3,\"data\":{\"type\":1,\"url\":\"http://cdn/poll.json\",\"background\":\"http://cdn/bg.png\"}}");
            var video = JsonConvert.DeserializeObject<UserMessageModel>("{\"id\":6,\"contentType\":2,\"data\":{\"url\":\"http://cdn/v.bik\"}}");

            // The request starts a download keyed by the background url, and the task stays
            // pending until the test completes that download with a two-byte stream.
            var first = provider.GetInAppContent(poll, CancellationToken.None);
            loader.Downloads["http://cdn/bg.png"].SetResult(new MemoryStream(new byte[] { 7, 8 }));
            Assert.Equal(7, (await first).ReadByte());

            // The second request is already complete, so the image is kept rather than fetched
            // again. Reading it yields 7 again, so this stream starts at its first byte even
            // though the first read advanced a stream.
            var again = provider.GetInAppContent(poll, CancellationToken.None);
            Assert.True(again.IsCompleted);
            Assert.Equal(7, (await again).ReadByte());

            provider.Clear();
            // After Clear, a new request for the same poll is pending again.
            Assert.False(provider.GetInAppContent(poll, CancellationToken.None).IsCompleted);
            // The video's request completes with null without the test completing any download.
            Assert.Null(await provider.GetInAppContent(video, CancellationToken.None));
        }
    }
}
