/*
 * Turns raw scoreboard messages into notification objects, reporting through a bool and an out
 * value whether one was made. The friend-passing case reads only the first entry of the friend
 * list. The top-win case depends on the current session having a social profile and takes the
 * notification's id from the session's network profile.
 */
using BRITEVEX.FriendScoreboard.API.Model.Notification;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.FriendScoreboard.Notification
{
    public class FriendScoreboardNotificationFactory
    {
        private static readonly XLog.Logger Log = XLog.LogManager
            .Default
            .GetLogger(nameof(FriendScoreboardNotificationFactory));
        
        private readonly GameSession _gameSession;

        public FriendScoreboardNotificationFactory(GameSession gameSession)
        {
            _gameSession = gameSession;
        }

        public bool TryCreateFriendPassingNotification(FriendPassingDto dto, out FriendPassingNotification notification)
        {
            var result = false;
            notification = null;

            // A null dto returns false and writes no log entry; only a dto whose friend list is
            // missing or empty is logged as an error.
            if (dto != null)
            {
                if (dto.friendsData != null && dto.friendsData.Length > 0)
                {
                    // Only the first friend is used; any further entries are ignored.
                    var friendData = dto.friendsData[0];
                    notification = new FriendPassingNotification(friendData.snId.ToString(), 
                        friendData.firstName, friendData.secretKey);
                    result = true;
                }
                else
                {
                    Log.Error("Can not create FriendPassingNotification");
                }
            }

            return result;
        }

        public bool TryCreateTopWinNotification(TopWinDto dto, out TopWinNotification notification)
        {
            var result = false;
            notification = null;

            // The dto's contents are never read: its presence only gates creation, and the id
            // comes from the session instead.
            if (dto != null && _gameSession.LoginMode.HasSocialProfile)
            {
                notification = new TopWinNotification(_gameSession.NetworkProfile.Id);
                result = true;
            }

            return result;
        }
    }
}
