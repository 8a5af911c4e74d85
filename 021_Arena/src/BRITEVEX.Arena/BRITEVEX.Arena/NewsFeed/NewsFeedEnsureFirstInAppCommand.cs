/*
 * Picks the highest-priority news feed message and reports whether its image is ready. It returns
 * false when there is no message, true at once when the message has no remote asset, and otherwise
 * the storage monitor's wait task for the message's Url, which stopToken can end.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Common;
using SM.NewsFeed.API.Contracts;

namespace BRITEVEX.Arena.NewsFeed
{
    public class NewsFeedEnsureFirstInAppCommand : INewsFeedEnsureFirstInAppCommand
    {
        private readonly IUserMessagesRepository _userMessagesRepository;
        private readonly INewsFeedImagesStorageMonitor _storageMonitor;

        public NewsFeedEnsureFirstInAppCommand(IUserMessagesRepository userMessagesRepository,
            INewsFeedImagesStorageMonitor storageMonitor)
        {
            _userMessagesRepository = userMessagesRepository;
            _storageMonitor = storageMonitor;
        }

        public Task<bool> Execute(CancellationToken stopToken)
        {
            // OrderByDescending is a stable sort, so among equal priorities the message that comes
            // first in the repository wins.
            var first = _userMessagesRepository.NewsFeed
                .OrderByDescending(inApp => inApp.Priority)
                .FirstOrDefault();

            if (first == null)
            {
                return Task.FromResult(false);
            }

            if (!NewsFeedBackgroundImagesLoader.HasRemoteAsset(first))
            {
                return Task.FromResult(true);
            }

            return _storageMonitor.WaitImageInStorage(first.Url, stopToken);
        }
    }
}
