/*
 * Async command that yields a bool and can be stopped through a token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SM.NewsFeed.API.Contracts
{
    public interface INewsFeedEnsureFirstInAppCommand
    {
        Task<bool> Execute(CancellationToken stopToken);
    }
}
