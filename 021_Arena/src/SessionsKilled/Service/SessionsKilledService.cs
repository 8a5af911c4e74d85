/*
 * Subscribes to "session.outdated" messages as soon as it is constructed and raises
 * SessionsKilledMessageReceived with each message's sessionId. Dispose releases the subscription
 * token.
 */
using Evtero.Ext;
using System;
using System.Threading.Tasks;
using BRITEVEX.Messaging;
using Messaging;
using BRITEVEX.Arena.SessionsKilled.Dto;
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.Arena.SessionsKilled.Service
{
    public class SessionsKilledService : ISessionsKilledService, IDisposable
    {
        private const string SessionsKilledMessageType = "session.outdated";

        private readonly IRenvatraMessagingService _messagingService;

        private IDisposable _messengerSubscriptionToken;
        
        /// <summary>
        /// Starts with a no-op handler, so raising the event with no subscribers does nothing.
        /// </summary>
        public event Action<string> SessionsKilledMessageReceived = (s) => { };

        public SessionsKilledService(IRenvatraMessagingService messagingService)
        {
            _messagingService = messagingService;
            SubscribeSessionsKiller();
        }

        /// <summary>
        /// Not awaited by the constructor, so the token stays null until the subscription
        /// completes. The replay mode also delivers messages sent during the last second, which
        /// covers messages sent just before the subscription was made.
        /// </summary>
        private async void SubscribeSessionsKiller()
        {

            _messengerSubscriptionToken = await _messagingService.Messenger.Subscribe<SessionsKilledMessage>(
                    SessionsKilledMessageType,
                HandleSessionsKilledMessage,
                null,
                MessageReplayMode.MessagesSentDuringTheLastSecond
            );
        }

        /// <summary>
        /// Forwards only the session id and reports true for every message.
        /// </summary>
        private Task<bool> HandleSessionsKilledMessage(Message<SessionsKilledMessage> message)
        {
            SessionsKilledMessageReceived(message.Payload.sessionId);
            return Task.FromResult(true);
        }

        public void Dispose()
        {
            _messengerSubscriptionToken.DisposeIfNotNull();
        }
    }
}
