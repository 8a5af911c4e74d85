using System;

namespace SYDENOR.Common.ToastNotifications
{
    public interface INotificationPresenter
    {
        event Action<INotificationPresenter, INotification> NotificationShown; // the notification shown, as its presenters (the friend scoreboard's) raise it
        Notification Type { get; }
        void Show(INotification notification);
        void Hide();

        INotification GetNotification { get; }
    }
}
