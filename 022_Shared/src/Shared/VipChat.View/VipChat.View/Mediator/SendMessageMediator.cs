/*
 * Forwards text entered in the send area to the chat service while active; the returned task is
 * not awaited, and the service reports a failed delivery by marking the message Failed.
 */
using VipChat.Service.Api;
using VipChat.View.Api;

namespace VipChat.View.Mediator
{
    internal class SendMessageMediator : ISubView
    {
        private readonly IVipChatService _chatService;
        private readonly IVipChatSendMessageArea _view;

        public SendMessageMediator(IVipChatService chatService, IVipChatSendMessageArea view)
        {
            _chatService = chatService;
            _view = view;
        }

        public void Activate()
        {
            _view.SendMessage += SendMessage;
        }

        public void Deactivate()
        {
            _view.SendMessage -= SendMessage;
        }

        private void SendMessage(string message)
        {
            _chatService.PostMessage(message);
        }
    }
}
