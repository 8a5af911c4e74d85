/*
 * Downloads the news feed's remote images in the background and reports progress through events
 * that a storage monitor listens to. Load allows one run at a time. Each run subscribes to the
 * repository's update event, publishes the current URL list ordered by priority, and fetches each
 * URL the cache does not report as valid, with one retry after a one-second pause. When the
 * repository reports new messages mid-pass, the pass is cancelled and the loop starts over with a
 * fresh list and token. A failed image is logged and reported, and the remaining URLs are still
 * tried.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Cache;
using Core.Http;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using SM.NewsFeed.API.Contracts;
using XLog;

namespace BRITEVEX.Arena.NewsFeed
{
    public class NewsFeedBackgroundImagesLoader : INewsFeedBackgroundImagesLoader
    {
        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action<string[]> ActualContentUpdated = a => { };
        public event Action<string> ImageLoaded = a => { };
        public event Action<string, Exception> ImageLoadingFailed = (a,b) => { };
        public event Action<string> ProbablyExpired = a => { };

        /// <summary>
        /// Applied as HttpClient.Timeout, so each request attempt may take up to 100 seconds.
        /// </summary>
        private const int LoadingTimoutPerImageSeconds = 100;
        /// <summary>
        /// Counts total attempts, not extra ones. With 2, a first failure waits
        /// RetryTimeoutMilliseconds and tries again, and a second failure is rethrown.
        /// </summary>
        private const int LoadMaxRetriesCount = 2;
        private const int RetryTimeoutMilliseconds = 1000;

        private readonly HttpClientFactory _httpClientFactory;
        private readonly CacheManager _cacheManager;
        private readonly IUserAgentProvider _userAgentProvider;
        private readonly SemaphoreSlim _semaphore;

        /// <summary>
        /// Replaced at the start of every pass; ResetActualContent cancels the current one to force
        /// a restart.
        /// </summary>
        private CancellationTokenSource _actualContentTokenSource;
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(NewsFeedBackgroundImagesLoader));
        private string _userAgent;

        public NewsFeedBackgroundImagesLoader(HttpClientFactory httpClientFactory, CacheManager cacheManager, IUserAgentProvider userAgentProvider)
        {
            _httpClientFactory = httpClientFactory;
            _cacheManager = cacheManager;
            _userAgentProvider = userAgentProvider;
            _semaphore = new SemaphoreSlim(1);
        }

        public async Task Load(IUserMessagesRepository userMessagesRepository)
        {
            Log.Info("Start background loading.");

            // If a run already holds the semaphore, this call returns at once instead of queueing
            // a second run behind it.
            if (_semaphore.CurrentCount == 0)
            {
                Log.Info("Images loading already in progress.");
                return;
            }

            await _semaphore.WaitAsync().ConfigureAwait(false);
            // Errors from the whole run are logged and swallowed, so the returned task completes
            // normally. The finally block frees the slot so later calls can load again.
            try
            {
                await LoadInternal(userMessagesRepository);
            }
            catch (Exception e)
            {
                Log.Error("Failed to load inApps images list.", e);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async Task LoadInternal(IUserMessagesRepository userMessagesRepository)
        {
            var agent = await _userAgentProvider.GetUserAgent().ConfigureAwait(false);
            _userAgent = agent;
            // Subscribing before the first pass means an update arriving during any pass cancels
            // it through ResetActualContent.
            userMessagesRepository.UserMessagesUpdated += ResetActualContent;
            CancellationToken stopToken;
            do
            {
                _actualContentTokenSource = new CancellationTokenSource();
                stopToken = _actualContentTokenSource.Token;
                var imagesUrlsArray = ToImagesUrlsArray(userMessagesRepository);
                ActualContentUpdated(imagesUrlsArray);
                // A pass ends either after every URL was tried or when cancellation stopped it.
                // The while check repeats only in the second case, rebuilding the list from the
                // repository with a new token.
                await LoadInAppsImagesToStorage(imagesUrlsArray, stopToken).ConfigureAwait(false);
            } while (stopToken.IsCancellationRequested);

            userMessagesRepository.UserMessagesUpdated -= ResetActualContent;
        }

        private void ResetActualContent(IUserMessagesRepository newUserMessagesRepository)
        {
            Log.Info("Restart background loading.");
            // Only cancels a source that exists and is not yet cancelled, so several updates
            // during one pass cause a single restart.
            if (_actualContentTokenSource != null && !_actualContentTokenSource.IsCancellationRequested)
            {
                _actualContentTokenSource.Cancel();
            }
        }

        private async Task LoadInAppsImagesToStorage(string[] imagesUrlsArray, CancellationToken stopToken)
        {
            foreach (var url in imagesUrlsArray)
            {
                try
                {
                    Log.Info("Start image loading " + url);
                    // A cancellation abandons the rest of this list, and the outer loop then
                    // restarts. Any other error is logged and the next URL is tried. ImageLoaded
                    // is raised only after LoadImage returns normally, and a throwing handler is
                    // logged so it cannot end the loop.
                    await LoadImage(new Uri(url), stopToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    Log.Warn("Image loading was cancelled " + url);
                    break;
                }
                catch (Exception e)
                {
                    Log.Error("Failed to load image " + url, e);
                    continue;
                }

                try
                {
                    ImageLoaded(url);
                }
                catch (Exception e)
                {
                    Log.Error("Exception during invoking OnImageSavedToStorage action.", e);
                }
            }
        }

        private async Task LoadImage(Uri uri, CancellationToken stopToken)
        {
            string hash = _cacheManager.CreateHash(uri.AbsoluteUri);
            // A URL whose hash the cache reports as a valid file returns normally without a
            // request, so the caller still raises ImageLoaded for it.
            if (_cacheManager.IsValidFileExists(hash))
            {
                Log.Info("Image already stored " + uri.OriginalString);
                return;
            }

            // Raised before the request for every URL that needs downloading, so listeners can
            // drop it from their stored set and start waiting for it.
            ProbablyExpired(uri.OriginalString);

            // Each image gets its own HttpClient, built with a CachingHandler over the same cache
            // manager and the user agent fetched at the start of the run.
            using (var httpClient = _httpClientFactory.Create(new CachingHandler(_cacheManager)))
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", _userAgent);
                httpClient.Timeout = TimeSpan.FromSeconds(LoadingTimoutPerImageSeconds);
                try
                {
                    await LoadWithRetries(httpClient, uri, stopToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // Cancellation is rethrown untouched. Any other final failure raises
                    // ImageLoadingFailed before being rethrown, so waiters on this URL are
                    // released with that error.
                    Log.Warn(LogCategory.Network, "Failed loading web image by url \"" + uri.OriginalString + "\"", e);
                    ImageLoadingFailed(uri.OriginalString, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Repeats the request until it succeeds, is cancelled, or fails LoadMaxRetriesCount times.
        /// For example, fail, wait 1000 ms, fail again gives retriesCount 2, and the second
        /// exception is rethrown. The delay also observes the token, so a restart during the pause
        /// ends as cancellation.
        /// </summary>
        private static async Task LoadWithRetries(HttpClient httpClient, Uri uri, CancellationToken stopToken)
        {
            var retriesCount = 0;

            while (!stopToken.IsCancellationRequested)
            {
                try
                {
                    await TryLoadContent(httpClient, uri, stopToken).ConfigureAwait(false);
                    break;
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception)
                {
                    Log.Error("Failed to load content " + uri.OriginalString);
                    retriesCount++;
                    if (retriesCount < LoadMaxRetriesCount)
                    {
                        await Task.Delay(RetryTimeoutMilliseconds, stopToken).ConfigureAwait(false);
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            // If the loop exited because the token was set rather than through success,
            // cancellation is reported as an exception, so callers treat it as a restart and not
            // as a loaded image.
            if (stopToken.IsCancellationRequested)
            {
                throw new OperationCanceledException();
            }
        }

        /// <summary>
        /// Only the status code is checked. A non-success code throws from EnsureSuccessStatusCode
        /// and counts as a failed attempt in the retry loop.
        /// </summary>
        private static async Task TryLoadContent(HttpClient httpClient, Uri uri, CancellationToken stopToken)
        {
            var content = await httpClient.GetAsync(uri, stopToken).ConfigureAwait(false);
            if (stopToken.IsCancellationRequested)
            {
                throw new OperationCanceledException();
            }

            content.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Keeps messages whose content type is Image or Unknown and sorts them by Priority
        /// descending, so a message with priority 5 is fetched before one with priority 1.
        /// </summary>
        private static string[] ToImagesUrlsArray(IUserMessagesRepository userMessagesRepository)
        {
            return userMessagesRepository.NewsFeed
                 .Where(HasRemoteAsset)
                .OrderByDescending(inApp => inApp.Priority)
                .Select(m => m.Url)
                .ToArray();
        }

        internal static bool HasRemoteAsset(UserMessageModel inApp)
        {
            return inApp.ContentType == MessageContentType.Image ||
                   inApp.ContentType == MessageContentType.Unknown;
        }
    }
}
