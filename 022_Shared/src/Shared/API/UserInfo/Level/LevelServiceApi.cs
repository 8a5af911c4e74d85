/*
 * Plain data holders for user progress and level rewards; each reward pairs an SKU with its amount
 * data.
 */
using SYDENOR.Common.Model;

namespace BRITEVEX.Shared.API.UserInfo.Level
{
    public class UserProgressDto
    {
        public int percent;
        public string xpLeft;
    }

    public class UserLevelRewardDto
    {
        public SkuId skuId;
        public BRITEVEX.UserBonuses.API.Model.Dto.UserBonusSkuDataDto skuData;
    }
}
