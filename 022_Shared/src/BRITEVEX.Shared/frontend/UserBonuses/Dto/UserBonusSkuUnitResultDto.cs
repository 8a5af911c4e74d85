/*
 * Pairs one sku unit with the outcome of rewarding it.
 */
using BRITEVEX.UserBonuses.API.Model.Dto;

namespace BRITEVEX.UserBonuses.API.Frontend.Dto
{
    public class UserBonusSkuUnitResultDto
    {
        public UserBonusRewardResultDto rewardResult;
        public UserBonusSkuUnitDto skuUnit;
    }
}
