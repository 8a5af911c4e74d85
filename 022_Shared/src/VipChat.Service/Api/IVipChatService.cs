/*
 * Disposable chat service that exposes current messages, manager info, unread count and inbox
 * readiness, with an event for each kind of change. The request and post methods return tasks, and
 * GetMessageOwner classifies a message as one of the MessageOwners values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VipChat.Model;
using VipChat.Service.Dto;

namespace VipChat.Service.Api
{
    public interface IVipChatService : IDisposable
    {
        IEnumerable<MessageData> Messages { get; }

        ManagerInfoData ManagerInfo { get; }

        int UnreadMessageCount { get; }

        /// <summary>
        /// Reports whether inbox data has arrived; InboxDataUpdated announces changes to it.
        /// </summary>
        bool InboxDataReady { get; }

        event Action<IEnumerable<MessageData>> NewMessagesReceived;
        event Action<MessageData> MessageRemoved;
        event Action<ManagerInfoData> ManagerInfoUpdated;
        event Action InboxDataUpdated;
        event Action<int> UnreadMessageCountChanged;
        event Action<string, MessageData> MessageStatusUpdated;

        Task RequestInbox();

        Task RequestChatHistoryData();

        Task RequestManagerInfo();

        Task PostMessage(string message);

        Task PostMessageRead(string messageId);

        MessageOwners GetMessageOwner(MessageData message);
    }
}
