/*
 * Groups the chat's message list, send area and manager area views.
 */
namespace VipChat.View.Api
{
    public interface IVipChatView
    {
        IVipChatMessagesList MessagesList { get; }

        IVipChatSendMessageArea SendMessageArea { get; }

        IVipChatManagerArea ManagerArea { get; }
    }
}
