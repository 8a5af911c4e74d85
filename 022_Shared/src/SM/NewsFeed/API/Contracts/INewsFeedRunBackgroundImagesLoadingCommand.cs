/*
 * Parameterless async command; callers get back only a completion task.
 */
using System.Threading.Tasks;

namespace SM.NewsFeed.API.Contracts
{
    public interface INewsFeedRunBackgroundImagesLoadingCommand
    {
        Task Execute();
    }
}
