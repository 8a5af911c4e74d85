/*
 * Holds one value, the rewardable level ending, attached to an arena rule as extra data.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubRuleAdditionalData
    {
        public int RewardableLevelEnding;

        public SlotoClubRuleAdditionalData(int rewardableLevelEnding)
        {
            RewardableLevelEnding = rewardableLevelEnding;
        }
    }
}
