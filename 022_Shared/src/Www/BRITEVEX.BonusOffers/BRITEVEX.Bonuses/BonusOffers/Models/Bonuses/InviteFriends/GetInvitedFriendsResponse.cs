/*
 * A response holding the first invite time in milliseconds and the invited friends as strings.
 */
namespace BRITEVEX.Bonuses.API.Models.InviteFriends {

    public class GetInvitedFriendsResponse {

        public long firstInviteInMillis;

        public string[] invitedFriends;

    }

}
