/*
 * Shows and hides notifications of one Notification kind, and exposes one through GetNotification.
 * NotificationShown passes the presenter itself along with the notification.
 */
using System;

namespace SYDENOR.Common.ToastNotifications
{
    public interface INotificationPresenter
    {
        event Action<INotificationPresenter, INotification> NotificationShown;
        Notification Type { get; }
        void Show(INotification notification);
        void Hide();

        INotification GetNotification { get; }
    }
}
