/*
 * Builds InAppsProvider through Autofac with a repository and two content providers that each
 * accept a single in-app id, so the byte read back shows which provider answered a content
 * request. The test expects SetMessages on the repository to raise the provider's StateChanged.
 * Marking an in-app viewed is expected to drop it from GetInAppsByType and raise its ViewCount. An
 * in-app that no content provider accepts gets null content.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.InApp.Providers;
using Xunit;

namespace Renvatra.Tests.Shared
{
    // The in-apps the in-app controllers show (InAppsModule: the provider takes every registered content provider).
    public class InAppsProviderTests
    {
        /// <summary>
        /// Each fake claims only the in-app whose id equals its own and returns a one-byte stream
        /// holding that id.
        /// </summary>
        private sealed class ContentProvider : IInAppsContentProvider
        {
            private readonly long _id;
            public ContentProvider(long id) { _id = id; }
            public bool CanProvide(UserMessageModel inApp) => inApp.Id == _id;
            public Task<Stream> Get(UserMessageModel inApp, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream(new[] { (byte)_id }));
            public void Clear() { }
        }

        private static UserMessageModel InApp(long id) => new UserMessageModel { Id = id, Data = new UserMessageData { Type = MessageType.InApp } };

        private static InAppsProvider Provider(IUserMessagesRepository repository)
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance(repository).As<IUserMessagesRepository>();
            builder.RegisterInstance(new ContentProvider(1)).As<IInAppsContentProvider>();
            builder.RegisterInstance(new ContentProvider(2)).As<IInAppsContentProvider>();
            builder.RegisterType<InAppsProvider>();
            return builder.Build().Resolve<InAppsProvider>();
        }

        [Fact]
        public async Task A_viewed_in_app_is_not_handed_out_again_and_content_comes_from_the_provider_that_takes_it()
        {
            var repository = new UserMessagesRepository();
            var provider = Provider(repository);
            var changed = 0;
            provider.StateChanged += () => changed++;
            var first = InApp(1);
            repository.SetMessages(new[] { first, InApp(2), InApp(3) });
            // Setting the repository's messages raises StateChanged exactly once.
            Assert.Equal(1, changed);

            provider.UpdateViewedInApp(first);

            // In-app 1 was marked viewed, so only 2 and 3 remain, in the order they were set.
            Assert.Equal(new long[] { 2, 3 }, System.Array.ConvertAll(provider.GetInAppsByType(MessageType.InApp), m => m.Id));
            Assert.Equal(1, first.ViewCount);
            // A new model with id 2 is accepted, since CanProvide matches on the id alone, and the
            // provider built with id 2 writes the byte 2.
            Assert.Equal(2, (await provider.GetInAppContent(InApp(2), CancellationToken.None)).ReadByte());
            // Neither provider accepts id 3, so the content is null rather than an error.
            Assert.Null(await provider.GetInAppContent(InApp(3), CancellationToken.None));
        }
    }
}
