/*
 * Lists the center button states, with Unknown as the zero default value.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Scoreboard
{
    public enum FriendScoreboardCenterButtonState
    {
        Unknown,
        TapToGift,
        TapAndHold,
        SpinMore
    }
}
