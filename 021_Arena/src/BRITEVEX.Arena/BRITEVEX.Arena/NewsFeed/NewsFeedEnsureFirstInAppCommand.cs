using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using SM.NewsFeed.API.Contracts;

namespace BRITEVEX.Arena.NewsFeed
{
    /// <summary>
    /// The news feed opens on its first in-app (the highest priority, the order the background loader stores
    /// images in). It can be shown when it needs no remote image, or once its image is stored; no in-app, or an
    /// image that failed to load, and the feed has nothing to open on.
    /// </summary>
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
