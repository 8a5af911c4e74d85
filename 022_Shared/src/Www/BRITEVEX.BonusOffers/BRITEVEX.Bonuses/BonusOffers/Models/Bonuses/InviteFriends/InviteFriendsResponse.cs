/*
 * The result of inviting friends: status, invited list, new balance, bonus value and a history
 * flag.
 */
namespace BRITEVEX.Bonuses.API.Models.InviteFriends {

    public class InviteFriendsResponse {

        public string operationStatus;

        public string[] invitedFriends;

        public double balance;

        public double bonusValue;

        public bool bonusHistoryStoring;

    }

}
