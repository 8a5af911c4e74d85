using System;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Common;

namespace SM.NewsFeed.API.Contracts
{
    // Loads the news feed's remote images into the cache in the background, newest content first, and tells
    // what it is doing (the storage monitor listens).
    public interface INewsFeedBackgroundImagesLoader
    {
        event Action<string[]> ActualContentUpdated;
        event Action<string> ImageLoaded;
        event Action<string, Exception> ImageLoadingFailed;
        event Action<string> ProbablyExpired;

        Task Load(IUserMessagesRepository userMessagesRepository);
    }
}
