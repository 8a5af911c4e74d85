/*
 * Reads the deeplink URL under the key a subclass returns from GetDeeplinkKey, from a dictionary
 * delivered on RootEventAggregator.DataReceived, and queues it in DeeplinkingService.
 * ProcessDeeplinks attaches HandleData through SubscribeWithReplayWithCancellation with the
 * caller's token.
 */
using System.Collections.Generic;
using System.Threading;
using XLog;
using Core.Events;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Arena.Arena.Deeplink
{
    public abstract class DeeplinksProcessor : IDeeplinksProcessor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("DeeplinksProcessor");

        private readonly RootEventAggregator _rootEventAggregator;
        private readonly DeeplinkingService _deeplinkingService;

        protected abstract string GetDeeplinkKey();

        protected DeeplinksProcessor(RootEventAggregator rootEventAggregator, DeeplinkingService deeplinkingService)
        {
            _rootEventAggregator = rootEventAggregator;
            _deeplinkingService = deeplinkingService;
        }

        public void ProcessDeeplinks(CancellationToken token)
        {
            Log.Info("DeeplinksChecker is used for deeplinks");

            _rootEventAggregator.DataReceived.SubscribeWithReplayWithCancellation(HandleData, token);
        }

        private void HandleData(Dictionary<string, string> dict)
        {
            // Unsubscribes first, so later dictionaries are not handled even when this one lacks
            // the key. Nothing is queued if the service already launched a deeplink, the key is
            // missing, or the URL is null or empty.
            _rootEventAggregator.DataReceived.Unsubscribe(HandleData);
            if (!_deeplinkingService.DidLaunchDeeplink && dict.TryGetValue(GetDeeplinkKey(), out var deeplinkUrl))
            {
                Log.Info("Deeplink url " + deeplinkUrl);
                if (!string.IsNullOrEmpty(deeplinkUrl))
                {
                    _deeplinkingService.AppendLink(deeplinkUrl);
                }
            }
        }
    }
}
