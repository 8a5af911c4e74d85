using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.FriendScoreboard.API
{
    // command name chosen: no file of the sources gives it
    public class FriendScoreboardPushNotificationRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "SEND_FRIEND_PASSING_PUSH";
        public string friend_sn_id;
        public string secret_key;
    }
}
