namespace BRITEVEX.FriendScoreboard.API.Model.Notification
{
    // The messenger's "friend_level_update" message: the friends who have passed the player, the first one shown.
    public class FriendPassingDto
    {
        public FriendData[] friendsData;

        public class FriendData
        {
            public long snId;
            public string firstName;
            public string secretKey;
        }
    }
}
