using System.Threading;
using System.Threading.Tasks;

namespace SM.NewsFeed.API.Contracts
{
    // Makes sure the news feed's first in-app (the one it opens on) can be shown: true once its content is at hand.
    public interface INewsFeedEnsureFirstInAppCommand
    {
        Task<bool> Execute(CancellationToken stopToken);
    }
}
