/*
 * Picks the localized text for the friend scoreboard's center button from the app text resources,
 * based on the button state. A state with no case below, such as a value added to the enum later,
 * falls through the switch and returns an empty string rather than throwing.
 */
using XLog;

namespace BRITEVEX.Arena.Panels.Bottom.Scoreboard
{
    public class ScoreboardStringsProvider: IScoreboardStringsProvider
    {
        
        public string GetStringForState(FriendScoreboardCenterButtonState state)
        {
            string res = string.Empty;
            switch (state)
            {
                case FriendScoreboardCenterButtonState.TapToGift:
                    res = TextResources.AppResources.FriendScoreboard_TapToGift;
                    break;
                case FriendScoreboardCenterButtonState.TapAndHold:
                    res = TextResources.AppResources.FriendScoreboard_TapAndHold;
                    break;
                case FriendScoreboardCenterButtonState.SpinMore:
                    res = TextResources.AppResources.FriendScoreboard_SpinMore;
                    break;
            }
            
            return res;
        }
    }
}
