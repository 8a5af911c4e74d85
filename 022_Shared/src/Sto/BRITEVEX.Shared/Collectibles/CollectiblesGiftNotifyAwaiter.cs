/*
 * Waits for a "collectiblesCardsReceived" message whose trigger type is "GIFT" and returns its
 * payload. WaitForCardGiftInfo races the message wait against a frame-driven game timer, and
 * WaitForCardGiftMessage races it against a messaging disconnect. The timer is also tied to the
 * token passed into the message wait. Callers must handle TimeoutException on timeout,
 * OperationCanceledException on disconnect and a rethrown MessagingException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Messaging;
using Evtero;
using BRITEVEX.Messaging;
using BRITEVEX.SlotoCards.API.Model;
using XLog;

namespace BRITEVEX.Shared.Collectibles {
    internal class CollectiblesGiftNotifyAwaiter {
        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("CollectiblesGiftNotifyAwaiter");

        private readonly TimeSpan _waitTimeout;
        private readonly IFramePulse _framePulse;
        private readonly IRenvatraMessagingService _messagingService;

        public CollectiblesGiftNotifyAwaiter(IRenvatraMessagingService messagingService, TimeSpan waitTimeout, IFramePulse framePulse) {
            _waitTimeout = waitTimeout;
            _framePulse = framePulse;
            _messagingService = messagingService;
        }

        public async Task<CollectiblesUpdateInfo> WaitForCardGiftInfo() {
            // GameTimer counts the timeout against the frame pulse. The token source built from
            // this task is what gets handed to the message wait below.
            var timeoutTask = GameTimer.Wait(_waitTimeout, _framePulse);
            var timeoutCancellationSource = TaskUtils.CancelOnTaskCompletedSource(timeoutTask);
            var waitTask = WaitForCardGiftMessage(timeoutCancellationSource.Token);
            if (await Task.WhenAny(waitTask, timeoutTask) == timeoutTask) {
                throw new TimeoutException(
                    $"Waiting for GIFT collectibles message was timed out in {_waitTimeout.ToString()} s.");
            }
            // Awaiting the finished task returns the payload or rethrows whatever the inner wait
            // failed with.
            return await waitTask;
        }

        private async Task<CollectiblesUpdateInfo> WaitForCardGiftMessage(CancellationToken timeoutCancellationToken) {
            var messagingDisconnectedTask = _messagingService.FromMessagingDisconnected();
            var giftMessageReceivedTask = FromGiftMessageReceived(timeoutCancellationToken);

            // A disconnect that completes before the message wins the race and is turned into an
            // OperationCanceledException.
            if (await Task.WhenAny(giftMessageReceivedTask, messagingDisconnectedTask) == messagingDisconnectedTask) {
                throw new OperationCanceledException("Waiting for GIFT collectibles message was cancelled due disconnection.");
            }
            return await giftMessageReceivedTask;
        }

        private async Task<CollectiblesUpdateInfo> FromGiftMessageReceived(CancellationToken cancellationToken) {
            try {
                var message = await _messagingService.Messenger.WaitForMessageAsync<CollectiblesUpdateInfo>(
                    "collectiblesCardsReceived", GiftingPredicate, MessageReplayMode.Flattened,
                    cancellationToken);
                return message.Payload;
            } catch (MessagingException ex) {
                Log.Error("Error occured while subscribing listening for message: " + ex);
                throw;
            }
        }

        /// <summary>
        /// Only updates triggered by gifting pass the filter, so other collectibles updates under
        /// the same message name do not complete the wait.
        /// </summary>
        private bool GiftingPredicate(CollectiblesUpdateInfo info) {
            return info.triggerType == "GIFT";
        }
    }
}
