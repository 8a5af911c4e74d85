/*
 * Connects the messaging service to the feature. Incoming raw messages are converted by the
 * builder, filtered by unlock source, and re-raised as ShinySetsUnlockReceived with the model
 * type. Start must be called before any messages arrive; Stop and Dispose undo it, so events stop
 * reaching subscribers. Messages the builder can't convert, or whose source is not accepted, are
 * logged and dropped.
 */
using System;
using XLog;
using XLog.Interface;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Builder;
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Model;
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Service;
    
    internal class UnlockShinySetsMessagingObserver : IUnlockShinySetMessagingObserver
    {
        private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsMessagingObserver));

        private readonly IUnlockShinySetsMessagingService _messagingService;
        private readonly IUnlockShinySetsMessageBuilder _messageBuilder;

        public event Action<UnlockShinySetsMessage> ShinySetsUnlockReceived = delegate { };

        public UnlockShinySetsMessagingObserver(IUnlockShinySetsMessagingService messagingService, IUnlockShinySetsMessageBuilder messageBuilder)
        {
            _messagingService = messagingService;
            _messageBuilder = messageBuilder;
        }

        public void Start()
        {
            // The handler is attached before subscribing, so a message delivered as soon as the
            // subscription exists is not missed.
            _messagingService.ShinySetsUnlockReceived += OnShinySetsUnlockReceived;
            _messagingService.SubscribeOnMessages();
        }

        public void Stop()
        {
            _messagingService.ShinySetsUnlockReceived -= OnShinySetsUnlockReceived;
            _messagingService.UnsubscribeFromMessages();
        }

        public void Dispose()
        {
            Stop();
        }

        private void OnShinySetsUnlockReceived(global::Messaging.Message<Dto.UnlockShinySetsMessageDto> incomingMessage)
        {
            var message = _messageBuilder.BuildMessage(incomingMessage);
            if (!ValidateMessage(message))
            {
                return;
            }

            ShinySetsUnlockReceived(message);
        }

        private bool ValidateMessage(UnlockShinySetsMessage message)
        {
            if (message == null)
            {
                Log.Error($"message can not be null");
                return false;
            }

            // Only CARD and SHINY_PACK unlocks are forwarded. A RECOMPLETION message is dropped
            // with an info log, and any other value, null included, is logged as an error.
            if (message.UnlockSource == "CARD" || message.UnlockSource == "SHINY_PACK")
            {
                return true;
            }

            if (message.UnlockSource == "RECOMPLETION")
            {
                Log.Info("RECOMPLETION ignored by design");
                return false;
            }

            Log.Error($"{message.UnlockSource} not supported");
            return false;
        }
    }
}
