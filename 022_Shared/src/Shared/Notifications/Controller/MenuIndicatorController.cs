/*
 * Keeps the menu indicator in step with the inbox and VIP box services: whether each is enabled,
 * its unread count, and whether the menu badge is shown. The inbox is refreshed at initialization.
 * On start the controller subscribes to both services and the indicator, applies the current inbox
 * state and refreshes the VIP box; on stop it unsubscribes. Every count change ends in
 * ManageMenuIndicator, which decides the badge again from the current state.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Notifications.View;
using BRITEVEX.Shared.VipBox;

namespace BRITEVEX.Shared.Notifications.Controller
{
    public class MenuIndicatorController : ControllerBase
    {
        private readonly IMenuIndicator _indicator;
        private readonly IInboxService _inboxService;
        private readonly IVipBoxService _vipBoxService;

        public MenuIndicatorController(IMenuIndicator indicator, IInboxService inboxService, IVipBoxService vipBoxService)
        {
            _indicator = indicator;
            _inboxService = inboxService;
            _vipBoxService = vipBoxService;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
            _inboxService.Refresh();
        }

        protected override void OnStart()
        {
            _indicator.MenuStateChanged += OnMenuStateChanged;
            _inboxService.EnabledChanged += OnInboxEnabledChanged;
            _inboxService.UnreadMessagesChanged += OnInboxUnreadMessagesChanged;
            // Applies the current inbox state at once instead of waiting for its first change
            // event.
            OnInboxEnabledChanged(_inboxService.Enabled);

            _vipBoxService.EnabledChanged += OnVipBoxEnabledChanged;
            _vipBoxService.UnreadMessagesChanged += OnVipBoxUnreadMessagesChanged;
            _vipBoxService.Refresh();
        }

        protected override void OnStop()
        {
            _indicator.MenuStateChanged -= OnMenuStateChanged;
            _inboxService.EnabledChanged -= OnInboxEnabledChanged;
            _inboxService.UnreadMessagesChanged -= OnInboxUnreadMessagesChanged;
            _vipBoxService.EnabledChanged -= OnVipBoxEnabledChanged;
            _vipBoxService.UnreadMessagesChanged -= OnVipBoxUnreadMessagesChanged;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Opening or closing the menu reapplies both current counts, which also decides the badge
        /// again.
        /// </summary>
        private void OnMenuStateChanged()
        {
            OnInboxUnreadMessagesChanged(_inboxService.UnreadMessages);
            OnVipBoxUnreadMessagesChanged(_vipBoxService.UnreadMessagesCount);
        }

        private void OnInboxEnabledChanged(bool enabled)
        {
            // The inbox is shown only when the service is both supported and enabled; the unread
            // count is applied either way.
            _indicator.EnableInbox(_inboxService.Supported && enabled);
            OnInboxUnreadMessagesChanged(_inboxService.UnreadMessages);
        }

        private void OnVipBoxEnabledChanged(bool enabled)
        {
            _indicator.EnableVipBox(enabled);
            OnVipBoxUnreadMessagesChanged(_vipBoxService.UnreadMessagesCount);
        }

        private void OnInboxUnreadMessagesChanged(int count)
        {
            _indicator.InboxIndicatorNumber = count;
            ManageMenuIndicator();
        }

        private void OnVipBoxUnreadMessagesChanged(int count)
        {
            _indicator.VipBoxIndicatorNumber = count;
            ManageMenuIndicator();
        }

        private void ManageMenuIndicator()
        {
            // The badge hides while the menu is visible or when both services are disabled. For
            // example, with the inbox disabled, the VIP box enabled and the menu closed, it is
            // shown. Only the enabled flags and menu visibility are checked here, not the counts.
            if ((_inboxService.Enabled == false && _vipBoxService.IsEnabled == false) || _indicator.IsMenuVisible)
            {
                _indicator.HideMenuIndicator();
            }
            else
            {
                _indicator.ShowInboxIndicator();
            }
        }
    }
}
