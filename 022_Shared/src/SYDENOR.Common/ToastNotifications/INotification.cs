/*
 * Exposes the Notification kind of a toast notification.
 */
using System;

namespace SYDENOR.Common.ToastNotifications
{
    public interface INotification
    {
        Notification Type { get; }
    }
}
