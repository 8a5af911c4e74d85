/*
 * Holds asset tag names used by the play-on-low-bet feature.
 */
namespace BRITEVEX.Machines.PlayOnLowBet
{
    public class PlayOnLowBetAssetsTag
    {
        public const string MinBetRewardPopup = "min_bet_reward_popup";
    }
}
