/*
 * Connects the message list view to the chat service. Activation subscribes to new, removed and
 * status-changed messages and to the view's last-read notice, shows the messages already held,
 * then requests history, converting service data to view models along the way. Deactivation
 * removes the same four subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using VipChat.Model;
using VipChat.Service.Api;
using VipChat.Service.Dto;
using VipChat.View.Api;

namespace VipChat.View.Mediator
{
    internal class MessagesListMediator : ISubView
    {
        private readonly IVipChatMessagesList _view;
        private readonly IVipChatService _chatService;

        public MessagesListMediator(IVipChatService chatService, IVipChatMessagesList view)
        {
            _view = view;
            _chatService = chatService;
        }

        private void AddMessages(IEnumerable<MessageData> messages)
        {
            // Null or empty batches are skipped so the view is never asked to add nothing.
            if (messages == null || !messages.Any())
                return;

            // ToArray materializes the list so the owner lookup runs once per message instead of
            // on every enumeration by the view.
            var list = messages.Select(m => new ChatMessage
            {
                Id = m.id,
                Text = m.text,
                Owner = _chatService.GetMessageOwner(m),
                Status = m.status
            }).ToArray();
            _view.AddMessagesToScene(list);
        }

        public void Activate()
        {
            _chatService.NewMessagesReceived += AddMessages;
            _chatService.MessageRemoved += RemoveMessage;
            _chatService.MessageStatusUpdated += ChangeMessageStatus;
            _view.LastReadMessageChanged += OnLastReadMessageChanged;
            // Cached messages are shown first; the history request then adds only messages the
            // service does not already hold, delivered through NewMessagesReceived.
            AddMessages(_chatService.Messages);
            _chatService.RequestChatHistoryData();
        }

        public void Deactivate()
        {
            _chatService.NewMessagesReceived -= AddMessages;
            _chatService.MessageRemoved -= RemoveMessage;
            _chatService.MessageStatusUpdated -= ChangeMessageStatus;
            _view.LastReadMessageChanged -= OnLastReadMessageChanged;
        }

        private void OnLastReadMessageChanged(string messageId)
        {
            _chatService.PostMessageRead(messageId);
        }

        private void RemoveMessage(MessageData messageData)
        {
            _view.RemoveMessage(messageData.id);
        }

        /// <summary>
        /// The old id locates the entry in the view, because a posted message's temporary id is
        /// replaced by the server's.
        /// </summary>
        private void ChangeMessageStatus(string oldId, MessageData message)
        {
            _view.UpdateMessage(oldId, new ChatMessage
            {
                Id = message.id,
                Owner = _chatService.GetMessageOwner(message),
                Text = message.text,
                Status = message.status
            });
        }
    }
}
