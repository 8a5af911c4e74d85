/*
 * Four states telling whether a mystery gift can be sent and, if not, the reason.
 */
namespace BRITEVEX.Arena.FriendScoreboard
{
    public enum SendMysteryGiftState
    {
        CanSend,
        Unavailable,
        AlreadySent,
        MaxedOut
    }
}
