/*
 * Checks that NewsFeedEnsureFirstInAppCommand decides by the feed item with the highest priority,
 * not by the item the repository stores first. The Loader fake drives NewsFeedImagesStorageMonitor
 * through its events, so the monitor learns that the top item's image is in loading and then
 * failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Arena.NewsFeed;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using SM.NewsFeed.API.Contracts;
using Xunit;

namespace Renvatra.Tests.Arena
{
    // The news feed icon turns on only when the feed's first in-app (the highest priority) can be shown.
    public class NewsFeedFirstInAppTests
    {
        /// <summary>
        /// Raises the loader events only when a test calls Content or Failed; Load does nothing, so
        /// the monitor's state comes only from these calls.
        /// </summary>
        private sealed class Loader : INewsFeedBackgroundImagesLoader
        {
            public event Action<string[]> ActualContentUpdated = a => { };
            public event Action<string> ImageLoaded = a => { };
            public event Action<string, Exception> ImageLoadingFailed = (a, b) => { };
            public event Action<string> ProbablyExpired = a => { };
            public void Content(params string[] urls) => ActualContentUpdated(urls);
            public void Failed(string url) => ImageLoadingFailed(url, new InvalidOperationException("404"));
            public Task Load(IUserMessagesRepository userMessagesRepository) => Task.CompletedTask;
        }

        /// <summary>
        /// Builds a feed item of the NewsFeed message type; the test varies only id, priority,
        /// content type and url.
        /// </summary>
        private static UserMessageModel NewsFeedItem(long id, int priority, MessageContentType content, string url) =>
            new UserMessageModel
            {
                Id = id, Priority = priority, ContentType = content, Url = url,
                Data = new UserMessageData { Type = MessageType.NewsFeed }
            };

        [Fact]
        public async Task EnsureFirstInApp_AnswersByTheHighestPriorityInAppNotTheFirstStored()
        {
            var loader = new Loader();
            var monitor = new NewsFeedImagesStorageMonitor(loader);
            var repository = new UserMessagesRepository();
            // the repository keeps its feed in rising priority: the video (shown at once) comes first
            repository.SetMessages(new[]
            {
                NewsFeedItem(1, 9, MessageContentType.Image, "http://127.0.0.1/top.png"),
                NewsFeedItem(2, 1, MessageContentType.Video, "http://127.0.0.1/low.mp4"),
            });
            // The image is first announced as in loading and then reported failed, so the monitor
            // has a settled negative answer for it.
            loader.Content("http://127.0.0.1/top.png");
            loader.Failed("http://127.0.0.1/top.png");

            var command = new NewsFeedEnsureFirstInAppCommand(repository, monitor);

            // Expected false: the priority 9 image failed, even though the priority 1 video stored
            // before it could be shown at once.
            Assert.False(await command.Execute(CancellationToken.None));
        }
    }
}
