/*
 * Toast notification about a friend passing the user. It carries the friend's id, name and secret
 * key and always reports the FriendPassing type. Unlike in FriendPassingDto, the id is held as a
 * string.
 */
using SYDENOR.Common.ToastNotifications;

namespace BRITEVEX.FriendScoreboard.API.Model.Notification
{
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
