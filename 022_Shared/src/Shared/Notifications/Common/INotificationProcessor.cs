/*
 * Contract that schedules an array of notifications and cancels notifications.
 */
namespace BRITEVEX.Shared.Notifications
{
    public interface INotificationProcessor
    {
        void ScheduleNotifications(ScheduledNotification[] scheduledNotifications);
        void CancelNotifications();
    }
}
