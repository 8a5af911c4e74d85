// Stand-in for the game's servers: the friend scoreboard's brag. The main server's "SEND_FRIEND_PASSING_PUSH" (the
// client's FriendScoreboardPushNotificationApi; the command's name is ours) sends the friend a player has passed a push
// notification; here the push is kept, by the friend's social id, with the sender and the key the passing carried.
using System.Collections.Generic;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        // The answer to a brag that names no friend.
        public const long NoFriendToPush = -42;

        // The pushes sent, in order: the sender's user id, the friend's social id and the passing's key.
        public readonly List<FriendPush> FriendPushes = new List<FriendPush>();

        public class FriendPush
        {
            public string SenderId;
            public string FriendSnId;
            public string SecretKey;
        }

        private string SendFriendPassingPush(Player player, Dictionary<string, string> request)
        {
            var friendSnId = Get(request, "friend_sn_id");
            if (string.IsNullOrEmpty(friendSnId))
            {
                return MainError(NoFriendToPush, "no friend to push");
            }
            FriendPushes.Add(new FriendPush { SenderId = player.UserId, FriendSnId = friendSnId, SecretKey = Get(request, "secret_key") });
            return MainResult(new { message = "ok" });
        }
    }
}
