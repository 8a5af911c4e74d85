/*
 * Wire pairing of a SKU id with its user bonus SKU data.
 */
using SYDENOR.Common.Model;
using BRITEVEX.UserBonuses.API.Model.Dto;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo
{
    public class TimeBonusesSkuUnitsDto
    {
        public SkuId skuId;
        public UserBonusSkuDataDto skuData;
    }
}
