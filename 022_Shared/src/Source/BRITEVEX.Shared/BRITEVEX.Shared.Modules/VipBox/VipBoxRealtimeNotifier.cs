/*
 * Turns server push messages into chat events. It subscribes through the messaging service to
 * "newChatMessage", "removeChatMessage" and "managerProfileUpdate", and raises the matching event
 * for each payload. Message and removal payloads also carry an unread count, which is reported
 * afterwards. Subscribing starts in the constructor and finishes asynchronously, one topic after
 * another. The handlers only raise events and return a completed true task.
 */
using System;
using Messaging;
using Evtero.Ext;
using SYDENOR.Common.Utils;
using BRITEVEX.Messaging;
using VipChat.Service.Api;
using VipChat.Service.Dto;

namespace BRITEVEX.Shared.VipBox
{
    public class VipBoxRealtimeNotifier : DisposableType, IVipChatRealtimeNotifier
    {
        private readonly IRenvatraMessagingService _messagingService;

        /// <summary>
        /// Stays null until all three subscriptions exist, and is set only if no await observed
        /// disposal.
        /// </summary>
        private IDisposable[] _subscriptions;

        /// <summary>
        /// Every event starts with an empty handler, so the Invoke calls never hit a null delegate
        /// when nobody listens.
        /// </summary>
        public event Action<MessageData> MessageReceived = _ => { };

        public event Action<string> MessageRemoved = _ => { };

        public event Action<ManagerInfoData> ManagerInfoChanged = _ => { };

        public event Action<int> UnreadMessageCountChanged = _ => { };

        public VipBoxRealtimeNotifier(IRenvatraMessagingService messagingService)
        {
            _messagingService = messagingService;
            // Subscribe is async void, so the constructor returns before any subscription is in
            // place.
            Subscribe();
        }

        private async void Subscribe()
        {
            var messageReceivedToken = await _messagingService.Messenger.Subscribe<PayloadMessageData>(OnChatMessageReceived, "newChatMessage", MessageReplayMode.Accept);
            // Dispose may run while a subscribe call is pending, before _subscriptions is set. In
            // that case the tokens obtained so far are released here, since Dispose cannot reach
            // them.
            if (DisposeToken.IsCancellationRequested)
            {
                messageReceivedToken.DisposeIfNotNull();
                return;
            }

            var messageRemovedToken = await _messagingService.Messenger.Subscribe<PayloadRemovedMessage>(OnChatMessageRemoved, "removeChatMessage", MessageReplayMode.Accept);
            if (DisposeToken.IsCancellationRequested)
            {
                messageReceivedToken.DisposeIfNotNull();
                messageRemovedToken.DisposeIfNotNull();
                return;
            }

            var managerInfoUpdatedToken = await _messagingService.Messenger.Subscribe<ManagerInfoData>(OnManagerInfoUpdated, "managerProfileUpdate", MessageReplayMode.Accept);
            if (DisposeToken.IsCancellationRequested)
            {
                messageReceivedToken.DisposeIfNotNull();
                messageRemovedToken.DisposeIfNotNull();
                managerInfoUpdatedToken.DisposeIfNotNull();
                return;
            }

            // Only now can Dispose release the tokens through this array.
            _subscriptions = new[]
            {
                messageReceivedToken,
                messageRemovedToken,
                managerInfoUpdatedToken
            };
        }

        private System.Threading.Tasks.Task<bool> OnChatMessageReceived(global::Messaging.Message<PayloadMessageData> message)
        {
            // Copies id, text, sender and timestamp into the chat service's type; ChatId from the
            // payload is not copied.
            MessageReceived.Invoke(new MessageData
            {
                id = message.Payload.MessageId,
                text = message.Payload.Text,
                senderId = message.Payload.SenderId,
                ts = message.Payload.Ts
            });

            // Raised after MessageReceived, so listeners see the new message before the updated
            // unread count.
            UnreadMessageCountChanged.Invoke(message.Payload.UnreadMessageCount);
            return System.Threading.Tasks.Task.FromResult(true);
        }

        private System.Threading.Tasks.Task<bool> OnChatMessageRemoved(global::Messaging.Message<PayloadRemovedMessage> message)
        {
            MessageRemoved.Invoke(message.Payload.MessageId);
            UnreadMessageCountChanged.Invoke(message.Payload.UnreadMessageCount);
            return System.Threading.Tasks.Task.FromResult(true);
        }

        private System.Threading.Tasks.Task<bool> OnManagerInfoUpdated(global::Messaging.Message<ManagerInfoData> message)
        {
            ManagerInfoChanged.Invoke(message.Payload);
            return System.Threading.Tasks.Task.FromResult(true);
        }

        public override void Dispose()
        {
            base.Dispose();
            // Tokens still held by a pending Subscribe are not in this array yet; Subscribe
            // releases them itself once it sees DisposeToken cancelled.
            _subscriptions.DisposeAll();
        }
    }

    // ReSharper disable InconsistentNaming
#pragma warning disable 0649 // Field 'x' is never assigned to, and will always have its default value 'null'
#pragma warning disable 0169 // The field 'x' is never used
// ReSharper disable UnusedMember.Local
// ReSharper disable UnassignedField.Local
    class PayloadMessageData
    {
        /// <summary>
        /// No code assigns these fields; their values come with the received message payload.
        /// </summary>
        public string MessageId;
        public string SenderId;
        public string Text;
        public long Ts;

        public string ChatId;
        public int UnreadMessageCount;
    }

    class PayloadRemovedMessage
    {
        //unused by client for now
        // ReSharper disable once NotAccessedField.Local
        public string ChatId;
        /// <summary>
        /// Only MessageId and UnreadMessageCount are read by OnChatMessageRemoved; SenderId and
        /// ChatId are ignored.
        /// </summary>
        public string SenderId;

        public string MessageId;
        public int UnreadMessageCount;
    }
// ReSharper restore UnusedMember.Local
// ReSharper restore UnassignedField.Local
#pragma warning restore 169 // The field 'x' is never used
#pragma warning restore 0649 // Field 'x' is never assigned to, and will always have its default value 'null'
    // ReSharper restore InconsistentNaming
}
