/*
 * Two states for sending coins: it can be sent now, or it has already been sent.
 */
namespace BRITEVEX.Arena.FriendScoreboard
{
    public enum SendCoinsState
    {
        CanSend,
        AlreadySent
    }
}
