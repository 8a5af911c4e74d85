/*
 * Holds client-side state for a chat with a manager: loading the inbox sets the chat id and marks
 * the service ready, then history and manager info can be fetched, and messages are kept in a list
 * sorted by timestamp, with changes relayed through events. Realtime notifications are subscribed
 * only after the first inbox update. A posted message appears at once under a temporary id that is
 * swapped for the server id once the server responds. Every event starts with an empty handler so
 * it can be raised without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VipChat.Model;
using VipChat.Service.Api;
using VipChat.Service.Dto;
using XLog;

namespace VipChat.Service
{
    public class VipChatService : IVipChatService, IDisposable
    {
        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("VipChatService");
        private readonly IVipChatApi _chatConnector;
        private IVipChatRealtimeNotifier _vipChatRealtimeNotifier;
        private readonly List<MessageData> _messages;
        private string _chatId;
        private string _managerId;
        private long _messageCount;
        private ManagerInfoData _managerInfo;

        private int _unreadMessageCount;

        public IEnumerable<MessageData> Messages
        {
            get { return _messages; }
        }

        public ManagerInfoData ManagerInfo
        {
            get { return _managerInfo; }
            private set
            {
                _managerInfo = value;
                ManagerInfoUpdated(_managerInfo);
            }
        }

        public int UnreadMessageCount
        {
            get { return _unreadMessageCount; }
            private set
            {
                _unreadMessageCount = value;
                UnreadMessageCountChanged(_unreadMessageCount);
            }
        }

        /// <summary>
        /// Readiness depends on a non-empty chat id, which only RequestInbox sets.
        /// </summary>
        public bool InboxDataReady
        {
            get { return !string.IsNullOrEmpty(_chatId); }
        }

        public event Action<IEnumerable<MessageData>> NewMessagesReceived = a => { };
        public event Action<MessageData> MessageRemoved = a => { };
        public event Action<ManagerInfoData> ManagerInfoUpdated = a => { };
        public event Action InboxDataUpdated = () => { };
        public event Action<int> UnreadMessageCountChanged = a => { };
        public event Action<string, MessageData> MessageStatusUpdated = (a, b) => { };

        public VipChatService(IVipChatRealtimeNotifier vipChatRealtimeNotifier, IVipChatApi chatConnector)
        {
            _chatConnector = chatConnector;
            _messages = new List<MessageData>();

            // Without a notifier, the service changes state only through explicit requests.
            if (vipChatRealtimeNotifier == null)
                return;

            _vipChatRealtimeNotifier = vipChatRealtimeNotifier;
            Action setRealtimeNotifierOnInbox = null;
            // One-shot handler: it unsubscribes itself on the first inbox update, so realtime
            // subscriptions are made once even if the inbox is requested again.
            setRealtimeNotifierOnInbox = () =>
            {
                InboxDataUpdated -= setRealtimeNotifierOnInbox;
                SubscribeToRealtimeNotifier();
            };
            InboxDataUpdated += setRealtimeNotifierOnInbox;
        }

        public async Task RequestInbox()
        {
            var inboxData = await _chatConnector.GetInbox();
            _chatId = inboxData.id;
            _managerId = inboxData.managerId;
            _messageCount = inboxData.messageCount;
            // Fields are set before InboxDataUpdated fires, so handlers already see InboxDataReady
            // as true and can request history or manager info.
            UnreadMessageCount = inboxData.unreadMessageCount;
            InboxDataUpdated();
        }

        public async Task RequestChatHistoryData()
        {
            if (!InboxDataReady)
                return;

            // Requests the last 100 messages by index: with 250 messages it asks from 150, with 40
            // it asks from 0.
            var firstRequestedId = Math.Max(0, _messageCount - 100);
            var messagesToCount = 100;

            var newMessages = await _chatConnector.GetChatMessages(_chatId, firstRequestedId, messagesToCount);

            // Drops messages whose id is already held, such as ones that arrived in realtime, by
            // scanning the list once per fetched message.
            var newMessagesMinusExisting = newMessages.Where(m => Messages.All(m1 => m.id != m1.id)).ToList();

            _messages.AddRange(newMessagesMinusExisting);
            // The whole list is sorted again by timestamp after merging, but only the new messages
            // are raised to listeners.
            _messages.Sort((m1, m2) => m1.ts.CompareTo(m2.ts));

            NewMessagesReceived(newMessagesMinusExisting);
        }

        public async Task RequestManagerInfo()
        {
            if (!InboxDataReady)
                return;

            // Setting the property raises ManagerInfoUpdated with the fetched value, even when it
            // is null.
            ManagerInfo = await _chatConnector.GetManagerInfo(_managerId);
        }

        public async Task PostMessage(string message)
        {
            // The message is shown right away with a random temporary id and Sent status, before
            // the server call.
            var fakeId = Guid.NewGuid().ToString();
            var fakeMessageData = new MessageData {id = fakeId, senderId = _chatConnector.UserId, text = message, status = MessageStatus.Sent};
            _messages.Add(fakeMessageData);
            NewMessagesReceived(new[] {fakeMessageData});

            try
            {
                var response = await _chatConnector.PostMessage(_chatId, message);
                // The same object held in the list is updated in place, so the list reflects the
                // server id, timestamp and Delivered status.
                fakeMessageData.id = response.id;
                fakeMessageData.ts = response.ts;
                fakeMessageData.status = MessageStatus.Delivered;
            }
            catch (Exception ex)
            {
                fakeMessageData.status = MessageStatus.Failed;
                Log.Error("Message not delivered.", ex);
            }

            // Raised on success and failure alike, with the temporary id so listeners can find the
            // entry they were shown.
            MessageStatusUpdated(fakeId, fakeMessageData);
        }

        public async Task PostMessageRead(string messageId)
        {
            await _chatConnector.PostMessageRead(_chatId, messageId);
            // The unread count drops to zero only after the server call completes; an exception
            // leaves it unchanged.
            UnreadMessageCount = 0;
        }

        public MessageOwners GetMessageOwner(MessageData message)
        {
            // Any sender other than the current user counts as the manager; a null senderId throws
            // here.
            if (!message.senderId.Equals(_chatConnector.UserId))
            {
                return MessageOwners.Manager;
            }
            return MessageOwners.User;
        }

        private void SubscribeToRealtimeNotifier()
        {
            if (_vipChatRealtimeNotifier == null)
                return;

            _vipChatRealtimeNotifier.MessageReceived += OnMessageReceived;
            _vipChatRealtimeNotifier.MessageRemoved += OnMessageRemoved;
            _vipChatRealtimeNotifier.ManagerInfoChanged += OnManagerInfoChanged;
            _vipChatRealtimeNotifier.UnreadMessageCountChanged += OnUnreadMessageCountChanged;
        }

        private void UnsubscribeFromRealtimeNotifier()
        {
            _vipChatRealtimeNotifier.MessageReceived -= OnMessageReceived;
            _vipChatRealtimeNotifier.MessageRemoved -= OnMessageRemoved;
            _vipChatRealtimeNotifier.ManagerInfoChanged -= OnManagerInfoChanged;
            _vipChatRealtimeNotifier.UnreadMessageCountChanged -= OnUnreadMessageCountChanged;
            // Clearing the reference makes Dispose skip a second unsubscribe.
            _vipChatRealtimeNotifier = null;
        }

        private void OnMessageReceived(MessageData message)
        {
            Log.Debug("Message received: id = " + message.id + "; text = " + message.text);
            // Realtime messages are appended at the end, and the list is sorted again only by the
            // next history request.
            _messages.Add(message);
            NewMessagesReceived(new[] { message });
        }

        private void OnMessageRemoved(string messageId)
        {
            // An unknown id is ignored, so a removal for a message that was never loaded raises
            // nothing.
            var messageData = _messages.Find(m => m.id.Equals(messageId));
            if (messageData == null)
                return;

            _messages.Remove(messageData);
            MessageRemoved(messageData);
        }

        private void OnManagerInfoChanged(ManagerInfoData managerInfo)
        {
            ManagerInfo = managerInfo;
        }

        private void OnUnreadMessageCountChanged(int messageCount)
        {
            Log.Debug($"Unread messages: {messageCount}");
            UnreadMessageCount = messageCount;
        }

        public void Dispose()
        {
            if(_vipChatRealtimeNotifier != null)
                UnsubscribeFromRealtimeNotifier();
        }
    }
}
