/*
 * Menu badge contract. The inbox and VIP box indicators each have an enable switch and a settable
 * number; there is also a menu-visibility flag and a MenuStateChanged event.
 */
using System;

namespace BRITEVEX.Shared.Notifications.View
{
    public interface IMenuIndicator
    {
        event Action MenuStateChanged;

        void EnableInbox(bool enable);
        void EnableVipBox(bool enable);
        int InboxIndicatorNumber { get; set; }
        int VipBoxIndicatorNumber { get; set; }
        bool IsMenuVisible { get; }

        void HideMenuIndicator();
        void ShowInboxIndicator();
    }
}
