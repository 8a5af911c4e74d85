using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.FriendScoreboard.API
{
    /// <summary>
    /// The brag of the friend scoreboard: a push notification to the friend the player has just passed, named by the
    /// friend's social id and the key the passing notification brought (the command's name is ours: no file of the
    /// first commit gives it).
    /// </summary>
    public class FriendScoreboardPushNotificationRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "SEND_FRIEND_PASSING_PUSH";
        public string friend_sn_id;
        public string secret_key;
    }
}
