/*
 * Listens to the STOMP messenger of the messaging service and reports each
 * collectiblesCardsReceived message to analytics. Start subscribes OnStompMessageReceived and
 * keeps the returned token, which Dispose releases, so Start has to complete before Dispose is
 * called. The handler parses the frame body as a generic JSON envelope and drops any other type.
 * For the matching type it logs an analytics event carrying the percent-encoded payload and its
 * requestId.
 */
using System;
using System.Threading.Tasks;
using Messaging;
using Messaging.Stomp;
using Messaging.Stomp.Frames;
using Newtonsoft.Json;
using SYDENOR.Common.Logging;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Messaging;
using BRITEVEX.Messaging.Stomp;
using BRITEVEX.SlotoCards.API.Model;
using XLog;

namespace BRITEVEX.Shared.Collectibles
{
    public sealed class CollectiblesStompMessagingDebugService : ICollectiblesMessagingDebugService, IDisposable
    {
        #region Поля

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(CollectiblesStompMessagingDebugService), null);

        private const string MessageType = "collectiblesCardsReceived";
        private readonly IRenvatraStompMessagingService _messagingService;
        private readonly RenvatraAnalytics _analytics;
        private RawSubscriptionToken<StompMessage> _subscriptionToken;

        #endregion

        public CollectiblesStompMessagingDebugService(IRenvatraStompMessagingService messagingService, RenvatraAnalytics analytics)
        {
            _messagingService = messagingService;
            _analytics = analytics;
        }

        public async Task Start()
        {
            // The token is stored only after the awaited subscription returns it.
            _subscriptionToken = await _messagingService.UnderlyingMessenger.Subscribe(OnStompMessageReceived, MessageReplayMode.NodeVersion);
        }

        /// <summary>
        /// Обработчик входящих сообщений из STOMP.
        /// </summary>
        /// <param name="message">Сообщение из STOMP</param>
        /// <returns></returns>
        private Task<bool> OnStompMessageReceived(StompMessage message)
        {
            var frame = message.Frame;
            try
            {
                // Frames that are not StompMessageFrame, or that have no body, are ignored without
                // logging.
                var stompMessageFrame = frame as StompMessageFrame;
                if (stompMessageFrame != null && stompMessageFrame.Body != null)
                {
                    var genericMessage = JsonConvert.DeserializeObject<RenvatraJsonMessageDto>(stompMessageFrame.Body);
                    if (genericMessage.type == MessageType)
                    {
                        // The payload is re-serialized as compact JSON and then percent-encoded,
                        // e.g. {"a":1} becomes %7B%22a%22%3A1%7D.
                        var notificationString = genericMessage.payload.ToString(Formatting.None);
                        string encodedNotificationString = Uri.EscapeDataString(notificationString);
                        
                        // The same compact text is parsed a second time as CollectiblesUpdateInfo,
                        // only to read requestId for the event.
                        CollectiblesUpdateInfo deserializedMessage = JsonConvert.DeserializeObject<CollectiblesUpdateInfo>(notificationString);
                        _analytics.LogEvent(ES.CollectiblesNotificationsFromMessagingEvent(encodedNotificationString, deserializedMessage.requestId));
                    }
                }
            } 
            catch (JsonException exception)
            {
                // JSON failures from either parse are logged and the message is dropped.
                // Exceptions of other types are not caught here.
                Log.Error(LogCategory.Feature | LogCategory.Api, "Error ocured when handling message from messaging", exception);
            }

            // Completes with false on every path, whether or not the message matched.
            return Task.FromResult(false);
        }

        public void Dispose()
        {
            _subscriptionToken.Dispose();
        }
    }
}
