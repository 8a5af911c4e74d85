/*
 * Toast notification carrying one user id, whose Type always reports the TopWin notification type.
 */
using SYDENOR.Common.ToastNotifications;

namespace BRITEVEX.FriendScoreboard.API.Model.Notification
{
    public class TopWinNotification : INotification
    {
        public readonly string UserSnId;

        public TopWinNotification(string userSnId)
        {
            UserSnId = userSnId;
        }

        public SYDENOR.Common.ToastNotifications.Notification Type
        {
            get { return SYDENOR.Common.ToastNotifications.Notification.TopWin; }
        }
    }
}
