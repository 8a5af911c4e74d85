/*
 * Owns the three chat sub-views and starts them only once inbox data is available: if the service
 * already has it they activate at once, otherwise activation waits for the first inbox update.
 * Deactivation drops any pending wait and deactivates every sub-view.
 */
using System.Collections.Generic;
using VipChat.Service;
using VipChat.Service.Api;
using VipChat.View.Api;
using VipChat.View.Mediator;

namespace VipChat.View
{
    public class VipChatViewController : IVipChatViewController
    {
        private readonly IVipChatService _chatService;
        private readonly List<ISubView> _subViews;

        public VipChatViewController(IVipChatService chatService, IVipChatView view)
        {
            // Both dependencies are checked up front because each mediator is built from them in
            // this constructor.
            if (chatService == null)
            {
                throw new VipChatException(ExceptionType.ErrorOther, "VipChatViewController Can't work without service");
            }
            if (view == null)
            {
                throw new VipChatException(ExceptionType.ErrorOther, "VipChatViewController Can't work without view");
            }
            _chatService = chatService;
            _subViews = new List<ISubView>
            {
                new MessagesListMediator(_chatService, view.MessagesList),
                new SendMessageMediator(_chatService, view.SendMessageArea),
                new ManagerInfoMediator(_chatService, view.ManagerArea)
            };
        }

        public void ActivateChat()
        {
            if (_chatService.InboxDataReady)
            {
                Activate();
            }
            else
            {
                // The handler removes itself when it fires, so a later inbox refresh does not
                // activate the sub-views again.
                _chatService.InboxDataUpdated += OnInboxDataUpdated;
            }
        }

        public void DeactivateChat()
        {
            // Removing the handler covers a deactivation that happens before inbox data ever
            // arrived.
            _chatService.InboxDataUpdated -= OnInboxDataUpdated;
            foreach (var subView in _subViews)
            {
                subView.Deactivate();
            }
        }

        private void OnInboxDataUpdated()
        {
            _chatService.InboxDataUpdated -= OnInboxDataUpdated;
            Activate();
        }

        private void Activate()
        {
            foreach (var subView in _subViews)
            {
                subView.Activate();
            }
        }
    }
}
