/*
 * Loads news-feed background images on a thread-pool thread. Before loading, it resolves the
 * images storage monitor from the container and discards the instance, so only the resolution
 * itself has an effect.
 */
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.InApp.API.Common;
using SM.NewsFeed.API.Contracts;

namespace BRITEVEX.Arena.NewsFeed
{
    public class NewsFeedRunBackgroundImagesLoadingCommand : INewsFeedRunBackgroundImagesLoadingCommand
    {
        private readonly IUserMessagesRepository _userMessagesRepository;
        private readonly INewsFeedBackgroundImagesLoader _backgroundLoader;
        private readonly IComponentContext _componentContext;

        public NewsFeedRunBackgroundImagesLoadingCommand(IUserMessagesRepository userMessagesRepository,
            INewsFeedBackgroundImagesLoader backgroundLoader, IComponentContext componentContext)
        {
            _userMessagesRepository = userMessagesRepository;
            _backgroundLoader = backgroundLoader;
            _componentContext = componentContext;
        }

        public async Task Execute()
        {
            // Task.Run unwraps the task returned by Load. Execute therefore finishes only when
            // loading finishes, and exceptions from either step come back through this await.
            await Task.Run(() =>
            {
                _componentContext.Resolve<INewsFeedImagesStorageMonitor>();
                return _backgroundLoader.Load(_userMessagesRepository);
            });
        }
    }
}
