/*
 * Invitation state of a friend entry: Initial 0, Invited 1, Declined 2.
 */
namespace BRITEVEX.Shared.Gifts.Model.ListItems
{
    public enum InviteFriendState
    {
        Initial,
        Invited,
        Declined,
    }
}
