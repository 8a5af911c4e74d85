using SYDENOR.Common.ToastNotifications;

namespace BRITEVEX.FriendScoreboard.API.Model.Notification
{
    // The player has the top win among friends: the toast shows the player's own avatar and offers to share it.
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
