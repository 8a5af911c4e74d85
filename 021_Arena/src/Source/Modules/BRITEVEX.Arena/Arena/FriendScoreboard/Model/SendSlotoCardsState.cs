/*
 * Five states telling whether cards can be sent and, if not, the reason.
 */
namespace BRITEVEX.Arena.FriendScoreboard
{
    public enum SendSlotoCardsState
    {
        CanSend,
        NoDuplicate,
        Unavailable,
        MaxedOut,
        AlreadySent
    }
}
