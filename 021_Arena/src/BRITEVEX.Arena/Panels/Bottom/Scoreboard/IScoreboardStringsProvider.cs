/*
 * Declares a lookup from a center button state to its display string.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Scoreboard
{
    public interface IScoreboardStringsProvider
    {
        string GetStringForState(FriendScoreboardCenterButtonState state);
    }
}
