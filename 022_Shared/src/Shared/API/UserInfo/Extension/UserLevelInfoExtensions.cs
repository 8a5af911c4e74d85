/*
 * Totals the reward amounts for one SKU across an array of level rewards.
 */
using SYDENOR.Common.Model;
using BRITEVEX.Shared.API.UserInfo.Level;

namespace BRITEVEX.Shared.API.UserInfo.Extension
{
    public static class UserLevelInfoExtensions
    {
        public static double GetRewardAmount(this UserLevelRewardDto[] rewardDtos, SkuId skuId)
        {
            double amount = 0;
            // A null or empty array returns 0.
            if (rewardDtos != null && rewardDtos.Length>0)
            {
                foreach (var reward in rewardDtos)
                {
                    // Matching entries are summed: rewards [A:5, B:3, A:2] queried for A give 7.
                    if (reward.skuId == skuId)
                    {
                        amount += reward.skuData.amount;
                    }
                }
            }

            return amount;
        }
    }
}
