/*
 * Readonly pairing of a sku unit with its reward outcome, one for each kept unit in
 * CollectUserBonusResponse.SkuUnitResults.
 */
using BRITEVEX.UserBonuses.API.Model.Dto;

namespace BRITEVEX.UserBonuses.API.Model.UserBonuses
{
    public class UserBonusSkuUnitResultModel
    {
        public readonly UserBonusRewardResultModel RewardResult;
        public readonly UserBonusSkuUnitDto SkuUnit;

        public UserBonusSkuUnitResultModel(UserBonusRewardResultModel rewardResult, UserBonusSkuUnitDto skuUnit)
        {
            RewardResult = rewardResult;
            SkuUnit = skuUnit;
        }
    }
}
