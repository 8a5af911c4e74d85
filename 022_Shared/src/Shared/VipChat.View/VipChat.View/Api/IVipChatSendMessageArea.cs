/*
 * Raises its one event, SendMessage, with a string argument.
 */
using System;

namespace VipChat.View.Api
{
    public interface IVipChatSendMessageArea
    {
        event Action<string> SendMessage;
    }
}
