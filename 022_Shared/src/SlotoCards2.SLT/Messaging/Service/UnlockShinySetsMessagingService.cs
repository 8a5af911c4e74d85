/*
 * Subscribes to the unlocked-shiny-sets topic on the shared messenger and re-raises each received
 * message as a plain .NET event for the observer. SubscribeOnMessages runs without being awaited,
 * and the subscription it gets is kept so that UnsubscribeFromMessages or Dispose can release it.
 * Dispose cancels a token that the pending subscribe checks when it completes, so a subscription
 * that arrives after Dispose is released at once instead of being kept.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using XLog;
using XLog.Interface;
using Evtero.Ext;
using Messaging;
using BRITEVEX.Messaging;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Service
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Dto;
    
    internal class UnlockShinySetsMessagingService : IUnlockShinySetsMessagingService
    {
        private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsMessagingService));

        private const string NewShinySetsUnlocked = "collectibles.shiny.chapterProgressed";
        
        private readonly IRenvatraMessagingService _messagingService;
        private readonly Func<Message<UnlockShinySetsMessageDto>, Task<bool>> _internalHandler;
        private CancellationTokenSource _disposeToken;
        private IDisposable[] _subscriptions;

        /// <summary>
        /// Starts with an empty delegate, so Invoke works when no listeners are attached.
        /// </summary>
        public event Action<Message<UnlockShinySetsMessageDto>> ShinySetsUnlockReceived = delegate { };

        public UnlockShinySetsMessagingService(IRenvatraMessagingService messagingService)
        {
            _messagingService = messagingService;
            _disposeToken = new CancellationTokenSource();
            _internalHandler = OnShinySetsUnlockMessageReceived;
        }

        public void Dispose()
        {
            UnsubscribeFromMessages();

            _disposeToken.Cancel();
            _disposeToken.Dispose();
        }

        public async void SubscribeOnMessages()
        {
            try
            {
                // Callers can't await this async void method, so any failure is logged in the
                // catch below rather than thrown to them.
                var subscription = await _messagingService.Messenger.Subscribe(_internalHandler, NewShinySetsUnlocked);
                var subscriptions = new[] { subscription };

                // Dispose may have run while Subscribe was pending; in that case its token is
                // already cancelled.
                if (_disposeToken.IsCancellationRequested)
                {
                    Log.Warn("Subscription finished after Dispose service.");

                    subscriptions.DisposeAll();
                    return;
                }

                _subscriptions = subscriptions;
            }
            catch (Exception ex)
            {
                Log.Error("Faild subscibe on messaging:   ",ex);
            }
        }

        public void UnsubscribeFromMessages()
        {
            if (_subscriptions != null)
            {
                _subscriptions.DisposeAll();
                _subscriptions = null;
            }
        }

        private Task<bool> OnShinySetsUnlockMessageReceived(Message<UnlockShinySetsMessageDto> message)
        {
            ShinySetsUnlockReceived.Invoke(message);
            // Reports the message as handled to the messenger once the listeners have returned.
            return Task.FromResult(true);
        }
    }
}
