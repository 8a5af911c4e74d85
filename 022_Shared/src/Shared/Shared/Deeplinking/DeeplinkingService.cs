/*
 * Turns incoming urls into queued deeplinks and lets callers consume that queue. AppendLink parses
 * the url's parameters and queues at most one link per url. It raises DeeplinkAdded when a link is
 * queued, and it always publishes the parameters to the root event aggregator. ProcessLinks hands
 * queued links to a caller-supplied callback, one pass at a time under a single-slot semaphore. A
 * link stays queued whenever the callback returns false. AppendLink does not take the semaphore,
 * so links it adds while the callback is awaiting join the running pass.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nito.AsyncEx;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Deeplinking
{
    public partial class DeeplinkingService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger<DeeplinkingService>();
        
        private readonly Queue<DeeplinkBase> _deeplinks;
        /// <summary>
        /// Single-slot semaphore, so only one ProcessLinks pass runs at a time and concurrent
        /// callers wait their turn.
        /// </summary>
        private readonly AsyncSemaphore _semaphore = new AsyncSemaphore(1);
        private readonly RootEventAggregator _rootEventAggregator;
        
        public DeeplinkingService(RootEventAggregator rootEventAggregator)
        {
            _deeplinks = new Queue<DeeplinkBase>();
            _rootEventAggregator = rootEventAggregator;
        }

        /// <summary>
        /// Starts with an empty delegate, so DeeplinkAdded() can be invoked without a null check
        /// even when nothing has subscribed.
        /// </summary>
        public event Action DeeplinkAdded = delegate {};
        
        public bool DidLaunchDeeplink { get; private set; }
        
        public void AppendLink(string url)
        {
            Log.Info(LogCategory.Feature, $"{nameof(AppendLink)}(string {nameof(url)} = \"{url}\")");

            // Set for every url, even one that queues no deeplink, and never reset in this class.
            DidLaunchDeeplink = true;
            Dictionary<string, string> parameters = Core.Http.UriUtil.ParseQueryString(url, false);
            // coupon_token wins: a url that has both coupon_token and ref=notif queues only a
            // CouponDeeplink.
            if (parameters.ContainsKey("coupon_token"))
            {
                _deeplinks.Enqueue(new CouponDeeplink(parameters["coupon_token"], parameters));
                DeeplinkAdded();
            }
            else if (EnsureParam(parameters, "ref", "notif") && EnsureParam(parameters, "app_request_type", "user_to_user"))
            {
                // Reached only when ref is exactly "notif" and app_request_type is exactly
                // "user_to_user"; the string comparison is case-sensitive.
                _deeplinks.Enqueue(new OpenGiftsDeeplink(parameters));
                DeeplinkAdded();
            }
            
            // Published whether or not a deeplink was queued above.
            _rootEventAggregator.LaunchedFromDeeplink.OnNext(parameters);
        }

        public Dictionary<string, string> ParseDeeplink(string url)
        {
            // Same parsing as AppendLink, but nothing is queued, flagged or published.
            return Core.Http.UriUtil.ParseQueryString(url, false);
        }

        private bool EnsureParam(IDictionary<string, string> dict, string key, string expected)
        {
            // A missing key gives false rather than throwing.
            return dict.TryGetValue(key, out string value) && value == expected;
        }

        public Task ProcessLinks(Func<DeeplinkBase, Task<bool>> process)
        {
            return ProcessLinks(process, LoginMode.None);
        }

        public Task ProcessLinks(Func<DeeplinkBase, Task<bool>> process, LoginMode? loginMode)
        {
            // A null login mode is treated as None, which drains the whole queue.
            return ProcessLinks(process, loginMode ?? LoginMode.None);
        }

        public async Task ProcessLinks(Func<DeeplinkBase, Task<bool>> process, LoginMode loginMode)
        {
            await _semaphore.WaitAsync();
            try
            {
                // With an empty queue the callback is never invoked.
                if (_deeplinks.Count == 0)
                {
                    return;
                }

                // In standalone mode we launch deeplink handling as soon as we detect one (we don't need to wait for Login)
                // so we handle just the first deeplink in the queue, to not overwhelm further flow of scenes
                if (loginMode == LoginMode.Standalone)
                {
                    // The link is only peeked, so if process returns false it stays at the head
                    // and the next call retries the same link.
                    var deeplink = _deeplinks.Peek();
                    var shouldRemove = await process(deeplink);
                    if (shouldRemove)
                    {
                        _deeplinks.Dequeue();
                    }

                    return;
                }
                // Otherwise we handle all the links in the queue
                else
                {
                    // Links the callback rejects are re-queued after the loop rather than inside
                    // it, so each link is offered only once per pass. Example: queue A, B, C where
                    // B returns false leaves the queue holding just B.
                    var failedDeeplinks = new List<DeeplinkBase>();
                    while (_deeplinks.Count > 0)
                    {
                        var deeplink = _deeplinks.Dequeue();
                        var shouldRemove = await process(deeplink);
                        if (!shouldRemove)
                        {
                            failedDeeplinks.Add(deeplink);
                        }
                    }
                    foreach (var dl in failedDeeplinks)
                    {
                        _deeplinks.Enqueue(dl);
                    }
                }
            }
            finally
            {
                // Released in finally, so an exception thrown by process cannot leave later
                // callers waiting forever.
                _semaphore.Release();
            }
        }
    }
}
