using System.Threading.Tasks;

namespace SM.NewsFeed.API.Contracts
{
    // Starts the background loading of the news feed images (with the storage monitor watching it).
    public interface INewsFeedRunBackgroundImagesLoadingCommand
    {
        Task Execute();
    }
}
