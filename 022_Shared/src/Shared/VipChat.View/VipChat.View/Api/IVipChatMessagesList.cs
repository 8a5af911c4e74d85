/*
 * Adds ChatMessage batches, removes or updates messages by string id, and signals last-read
 * message changes.
 */
using System;
using System.Collections.Generic;
using VipChat.Model;

namespace VipChat.View.Api
{
    public interface IVipChatMessagesList
    {
        event Action<string> LastReadMessageChanged;

        void AddMessagesToScene(IEnumerable<ChatMessage> messages);

        void RemoveMessage(string id);

        void UpdateMessage(string id, ChatMessage newMessageData);
    }
}
