/*
 * Events pushed for chat changes: new messages, removed message ids, manager info changes and
 * unread counts.
 */
using System;
using VipChat.Service.Dto;

namespace VipChat.Service.Api
{
    public interface IVipChatRealtimeNotifier
    {
        event Action<MessageData> MessageReceived;
        event Action<string> MessageRemoved;
        event Action<ManagerInfoData> ManagerInfoChanged;
        event Action<int> UnreadMessageCountChanged;
    }
}
