/*
 * Rewarded video bonus payload holding a single amount.
 */
namespace BRITEVEX.Bonuses.API.Models.RewardedVideos
{
    public class RewardedVideosBonusInfo : BonusInfoBase
    {
        public double amount;
    }
}
