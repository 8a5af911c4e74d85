/*
 * Data for friend-passing notifications: an array of friends, each with a numeric id, a first name
 * and a secret key.
 */
namespace BRITEVEX.FriendScoreboard.API.Model.Notification
{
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
