/*
 * Storage watcher keyed by URL string. It offers a synchronous Contains check, an ImageStored
 * event and a cancellable async wait that yields a bool.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SM.NewsFeed.API.Contracts
{
    public interface INewsFeedImagesStorageMonitor
    {
        event Action<string> ImageStored;

        bool Contains(string url);

        Task<bool> WaitImageInStorage(string url, CancellationToken stopToken);
    }
}
