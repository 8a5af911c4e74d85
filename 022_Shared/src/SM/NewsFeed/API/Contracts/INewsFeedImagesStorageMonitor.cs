using System;
using System.Threading;
using System.Threading.Tasks;

namespace SM.NewsFeed.API.Contracts
{
    // Knows which news feed images are stored and lets a view wait until one is.
    public interface INewsFeedImagesStorageMonitor
    {
        event Action<string> ImageStored;

        bool Contains(string url);

        Task<bool> WaitImageInStorage(string url, CancellationToken stopToken);
    }
}
