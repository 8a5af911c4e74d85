/*
 * Exercises the news feed images at three levels: NewsFeedImagesStorageMonitor fed by a fake
 * loader's events, NewsFeedLoadContentInBackgroundExtender run as a TaskResultNodeManager node,
 * and the real NewsFeedBackgroundImagesLoader downloading into a temporary file cache. The monitor
 * tests follow the loader's event order: a Content event lists the urls in loading, then
 * ImageLoaded, ImageLoadingFailed or ProbablyExpired settles each one. The extender test counts
 * how often the background loading command runs over two segment profiles, and the last test
 * checks that one unreachable image does not stop the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Core.Cache;
using Core.Storage;
using BRITEVEX.Arena.Load.Extenders;
using BRITEVEX.Arena.NewsFeed;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using SM.NewsFeed.API.Contracts;
using SM.Segmentation.API;
using SYDENOR.Common.Env;
using SYDENOR.Common.Network;
using SYDENOR.Common.Utils.TaskResultNode;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class NewsFeedImagesTests
    {
        /// <summary>
        /// One method per loader event lets a test replay the loader's notifications in any order;
        /// Load is a no-op.
        /// </summary>
        private sealed class Loader : INewsFeedBackgroundImagesLoader
        {
            public event Action<string[]> ActualContentUpdated = a => { };
            public event Action<string> ImageLoaded = a => { };
            public event Action<string, Exception> ImageLoadingFailed = (a, b) => { };
            public event Action<string> ProbablyExpired = a => { };
            public void Content(params string[] urls) => ActualContentUpdated(urls);
            public void Loaded(string url) => ImageLoaded(url);
            public void Failed(string url) => ImageLoadingFailed(url, new InvalidOperationException("404"));
            public void Expired(string url) => ProbablyExpired(url);
            public Task Load(IUserMessagesRepository userMessagesRepository) => Task.CompletedTask;
        }

        /// <summary>
        /// The container holds this single instance, so Runs adds up over both extender runs of the
        /// segment test.
        /// </summary>
        private sealed class CountingRun : INewsFeedRunBackgroundImagesLoadingCommand
        {
            public int Runs;
            public Task Execute() { Runs++; return Task.CompletedTask; }
        }

        /// <summary>
        /// Reports no proxy support and returns the handler unchanged, so the real
        /// HttpClientFactory builds plain clients.
        /// </summary>
        private sealed class NoProxy : IProxyConfigurator
        {
            public event Action ProxyChanged = () => { };
            public bool IsProxySupported => false;
            public bool IsSystemProxy => false;
            public void UseProxy(string proxyAddress) { }
            public void UseSystemProxy() { }
            public HttpMessageHandler Configure(HttpMessageHandler handler) => handler;
        }

        private sealed class UserAgent : IUserAgentProvider
        {
            public Task<string> GetUserAgent() => Task.FromResult("tests");
        }

        /// <summary>
        /// An image item of the NewsFeed type; the background loader test gives its two items
        /// priorities 9 and 1.
        /// </summary>
        private static UserMessageModel NewsFeedImage(long id, int priority, string url) =>
            new UserMessageModel
            {
                Id = id, Priority = priority, ContentType = MessageContentType.Image, Url = url,
                Data = new UserMessageData { Type = MessageType.NewsFeed }
            };

        [Fact]
        public async Task StorageMonitor_WaitsForAnImageInLoadingAndAnswersByHowTheLoadEnded()
        {
            var loader = new Loader();
            var monitor = new NewsFeedImagesStorageMonitor(loader);
            loader.Content("http://127.0.0.1/a.png", "http://127.0.0.1/b.png");

            // Both waits start before their outcome is known, so each must stay pending until its
            // loader event arrives.
            var waitA = monitor.WaitImageInStorage("http://127.0.0.1/a.png", CancellationToken.None);
            var waitB = monitor.WaitImageInStorage("http://127.0.0.1/b.png", CancellationToken.None);
            await Task.Delay(200); // the monitor looks the url up on a pool thread; let it start waiting first
            loader.Loaded("http://127.0.0.1/a.png");
            loader.Failed("http://127.0.0.1/b.png");

            // A wait settles true when its image loaded and false when it failed; a url that no
            // Content event listed also gets false instead of waiting.
            Assert.True(await waitA);
            Assert.False(await waitB);
            Assert.True(monitor.Contains("http://127.0.0.1/a.png"));
            Assert.False(await monitor.WaitImageInStorage("http://127.0.0.1/unknown.png", CancellationToken.None));
        }

        [Fact]
        public void StorageMonitor_ForgetsAnImageTheLoaderFindsExpired()
        {
            var loader = new Loader();
            var monitor = new NewsFeedImagesStorageMonitor(loader);
            loader.Content("http://127.0.0.1/a.png");
            loader.Loaded("http://127.0.0.1/a.png");

            // A loaded image then reported as probably expired is dropped, so Contains answers
            // false again.
            loader.Expired("http://127.0.0.1/a.png");

            Assert.False(monitor.Contains("http://127.0.0.1/a.png"));
        }

        [Fact]
        public async Task LoadContentInBackground_StartsTheImagesLoadingOnlyForUsersWithTheNewsFeed()
        {
            var run = new CountingRun();
            var builder = new ContainerBuilder();
            builder.RegisterInstance(run).As<INewsFeedRunBackgroundImagesLoadingCommand>();
            builder.RegisterType<CommandFactory>().As<ICommandFactory>();
            builder.RegisterType<NewsFeedLoadContentInBackgroundExtender>();
            using var container = builder.Build();

            // The same container and CountingRun serve both profiles: one with the NewsFeed
            // segment and one without it.
            foreach (var segments in new[] { new[] { "NewsFeed" }, new[] { "Clans" } })
            {
                var manager = new TaskResultNodeManager(container, null);
                // The profile reaches the extender as the manager's "SegmentationProfile" result,
                // set before the node is added and processed.
                manager.SetResult("SegmentationProfile", new SegmentationProfile(segments));
                await manager.Add<NewsFeedLoadContentInBackgroundExtender>().Process();
                Assert.Null(manager.Exception);
            }

            // One run in total: only the NewsFeed profile started the loading, and the other
            // profile still finished without an exception.
            Assert.Equal(1, run.Runs);
        }

        [Fact]
        public async Task BackgroundLoader_GoesOnWithTheNextImagesWhenOneCannotBeDownloaded()
        {
            // Initialised only when no configuration is set yet, so tests in one process share one
            // log setup.
            if (XLog.LogManager.Default.Config == null)
                XLog.LogManager.Init(new XLog.LogConfig(null));
            // A fresh directory per run keeps the cache empty except for what the test saves; the
            // finally block deletes it.
            var root = Path.Combine(Path.GetTempPath(), "newsfeed-" + Guid.NewGuid().ToString("N"));
            try
            {
                var cache = new CacheManager(new FileSystemDirectory(root));
                // The second image is saved under the hash of its url before loading starts, so
                // its load can succeed from the cache.
                cache.Save(cache.CreateHash("http://127.0.0.1/stored.png"), new byte[] { 1 });
                var repository = new UserMessagesRepository();
                // nothing listens on port 1: the first image fails after its retries
                repository.SetMessages(new[]
                {
                    NewsFeedImage(1, 9, "http://127.0.0.1:1/gone.png"),
                    NewsFeedImage(2, 1, "http://127.0.0.1/stored.png"),
                });
                var loader = new NewsFeedBackgroundImagesLoader(new HttpClientFactory(new NoProxy()), cache, new UserAgent());
                var loaded = new List<string>();
                loader.ImageLoaded += loaded.Add;

                await loader.Load(repository);

                // Only the cached url is reported loaded: the first image raised no ImageLoaded,
                // yet the loader went on to the second.
                Assert.Equal(new[] { "http://127.0.0.1/stored.png" }, loaded);
            }
            finally
            {
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }
    }
}
