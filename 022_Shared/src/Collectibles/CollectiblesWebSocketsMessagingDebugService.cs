/*
 * Same analytics reporting as the STOMP variant, but fed by the WebSocket messenger. Start stores
 * the subscription token that Dispose releases, so the two calls have to come in that order. Each
 * text message is read as a JSON envelope. A collectiblesCardsReceived message then produces one
 * event with the URI-escaped compact payload and the requestId parsed from that payload.
 */
using System;
using System.Threading.Tasks;
using Messaging;
using Newtonsoft.Json;
using SYDENOR.Common.Logging;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Messaging;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.Messaging.WebSockets;
using WebSockets;
using XLog;

namespace BRITEVEX.Shared.Collectibles
{
    public sealed class CollectiblesWebSocketsMessagingDebugService : ICollectiblesMessagingDebugService, IDisposable
    {
        #region Поля
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(CollectiblesWebSocketsMessagingDebugService), null);
        private const string MessageType = "collectiblesCardsReceived";
        private readonly IRenvatraWebSocketsMessagingService _messagingService;
        private readonly RenvatraAnalytics _analytics;
        private RawSubscriptionToken<WebSocketMessage> _subscriptionToken;

        #endregion


        public CollectiblesWebSocketsMessagingDebugService(IRenvatraWebSocketsMessagingService messagingService, RenvatraAnalytics analytics)
        {
            _messagingService = messagingService;
            _analytics = analytics;
        }

        public async Task Start()
        {
            _subscriptionToken = await _messagingService.UnderlyingMessenger.Subscribe(OnWebSocketMessageReceived, MessageReplayMode.NodeVersion);
        }


        /// <summary>
        /// Обработчик входящих сообщений из WebSocket.
        /// </summary>
        /// <param name="message">Сообщение из WebSocket</param>
        /// <returns></returns>
        private Task<bool> OnWebSocketMessageReceived(WebSocketMessage message)
        {
            try
            {
                // Binary messages are skipped; only TextPayload is parsed.
                if (message.IsTextMessage)
                {
                    var genericMessage = JsonConvert.DeserializeObject<RenvatraJsonMessageDto>(message.TextPayload);
                    if (genericMessage.type == MessageType)
                    {

                        // Formatting.None gives compact JSON, so the escaped string in the event
                        // has no indentation or line breaks.
                        var notificationString = genericMessage.payload.ToString(Formatting.None);
                        string encodedNotificationString = Uri.EscapeDataString(notificationString);

                        // The parse here serves only to pull out requestId.
                        CollectiblesUpdateInfo deserializedMessage = JsonConvert.DeserializeObject<CollectiblesUpdateInfo>(notificationString);
                        _analytics.LogEvent(ES.CollectiblesNotificationsFromMessagingEvent(encodedNotificationString, deserializedMessage.requestId));
                    }
                }
            }
            catch (JsonException exception)
            {
                // A malformed envelope or payload is logged and dropped. The handler still returns
                // normally.
                Log.Error(LogCategory.Feature | LogCategory.Api, "Error ocured when handling message from messaging", exception);
            }

            // The result is false in every case.
            return Task.FromResult(false);
        }

        public void Dispose()
        {
            _subscriptionToken.Dispose();
        }
    }
}
