/*
 * Keeps the manager area of the chat view in step with the service: activation shows any cached
 * manager info, subscribes to updates and asks the service for fresh info; deactivation only
 * unsubscribes.
 */
using VipChat.Service.Api;
using VipChat.Service.Dto;
using VipChat.View.Api;

namespace VipChat.View.Mediator
{
    internal class ManagerInfoMediator : ISubView
    {
        private readonly IVipChatService _chatService;
        private readonly IVipChatManagerArea _view;

        public ManagerInfoMediator(IVipChatService chatService, IVipChatManagerArea view)
        {
            _chatService = chatService;
            _view = view;
        }

        private void SetManagerInfo(ManagerInfoData managerInfo)
        {
            // Null info, as before any fetch has completed, leaves the view unchanged.
            if (managerInfo == null)
                return;

            _view.SetOnline(managerInfo.online);
            _view.SetName(managerInfo.name);
            _view.SetPhoto(managerInfo.photoUrl);
            _view.SetStatus(managerInfo.status);
        }

        private void OnManagerInfoUpdated(ManagerInfoData managerInfo)
        {
            SetManagerInfo(managerInfo);
        }

        public void Activate()
        {
            SetManagerInfo(_chatService.ManagerInfo);
            // Subscribing before the request ensures the fetched result reaches the view through
            // the update event.
            _chatService.ManagerInfoUpdated += OnManagerInfoUpdated;
            _chatService.RequestManagerInfo();
        }

        public void Deactivate()
        {
            _chatService.ManagerInfoUpdated -= OnManagerInfoUpdated;
        }
    }
}
