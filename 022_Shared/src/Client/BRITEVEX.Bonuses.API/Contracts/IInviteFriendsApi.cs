/*
 * Lists already invited friends and sends invites for an array of friend strings.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models.InviteFriends;

namespace BRITEVEX.Bonuses.API.Contracts
{
    public interface IInviteFriendsApi
    {
        Task<GetInvitedFriendsResponse> GetInvitedFriends();

        Task<InviteFriendsResponse> InviteFriends(string[] friends);
    }
}
