/*
 * Reward entry pairing SKU data with an SKU id held as a string, defaulting to "0".
 */
using SYDENOR.Common.Dto;
using BRITEVEX.SkuHandler.API.Dto;

namespace BRITEVEX.StampCards.Api.Dto
{
    public class StampMiniGameItemRewardDto : IDto
    {
        public SkuDataDto skuData;
        public string skuId = "0";
    }
}
