/*
 * Loader driven by one Load call that takes a user-messages repository. It reports through events:
 * a string array on content updates, a string key on load or possible expiry, and a key with its
 * exception on failure.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Common;

namespace SM.NewsFeed.API.Contracts
{
    public interface INewsFeedBackgroundImagesLoader
    {
        event Action<string[]> ActualContentUpdated;
        event Action<string> ImageLoaded;
        event Action<string, Exception> ImageLoadingFailed;
        event Action<string> ProbablyExpired;

        Task Load(IUserMessagesRepository userMessagesRepository);
    }
}
