using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.Load.Extenders;
using BRITEVEX.Arena.NewsFeed;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Common;
using SM.NewsFeed.API.Contracts;
using SM.Segmentation.API;
using SYDENOR.Common.Utils.TaskResultNode;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class NewsFeedImagesTests
    {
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

        private sealed class CountingRun : INewsFeedRunBackgroundImagesLoadingCommand
        {
            public int Runs;
            public Task Execute() { Runs++; return Task.CompletedTask; }
        }

        [Fact]
        public async Task StorageMonitor_WaitsForAnImageInLoadingAndAnswersByHowTheLoadEnded()
        {
            var loader = new Loader();
            var monitor = new NewsFeedImagesStorageMonitor(loader);
            loader.Content("http://127.0.0.1/a.png", "http://127.0.0.1/b.png");

            var waitA = monitor.WaitImageInStorage("http://127.0.0.1/a.png", CancellationToken.None);
            var waitB = monitor.WaitImageInStorage("http://127.0.0.1/b.png", CancellationToken.None);
            await Task.Delay(200); // the monitor looks the url up on a pool thread; let it start waiting first
            loader.Loaded("http://127.0.0.1/a.png");
            loader.Failed("http://127.0.0.1/b.png");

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

            foreach (var segments in new[] { new[] { "NewsFeed" }, new[] { "Clans" } })
            {
                var manager = new TaskResultNodeManager(container, null);
                manager.SetResult("SegmentationProfile", new SegmentationProfile(segments));
                await manager.Add<NewsFeedLoadContentInBackgroundExtender>().Process();
                Assert.Null(manager.Exception);
            }

            Assert.Equal(1, run.Runs);
        }
    }
}
