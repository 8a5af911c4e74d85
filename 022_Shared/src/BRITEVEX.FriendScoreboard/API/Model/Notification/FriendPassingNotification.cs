using SYDENOR.Common.ToastNotifications;

namespace BRITEVEX.FriendScoreboard.API.Model.Notification
{
    // A friend has passed the player on the friend scoreboard: the toast names the friend and lets the player brag
    // (a push notification to the friend, signed by the friend's secret key).
    public class FriendPassingNotification : INotification
    {
        public readonly string UserSnId;
        public readonly string UserName;
        public readonly string SecretKey;

        public FriendPassingNotification(string userSnId, string userName, string secretKey)
        {
            UserSnId = userSnId;
            UserName = userName;
            SecretKey = secretKey;
        }

        public SYDENOR.Common.ToastNotifications.Notification Type
        {
            get { return SYDENOR.Common.ToastNotifications.Notification.FriendPassing; }
        }
    }
}
