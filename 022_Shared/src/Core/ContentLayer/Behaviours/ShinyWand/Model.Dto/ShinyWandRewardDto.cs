/*
 * One reward; skuId defaults to "0", which the albums model counts as coins.
 */
using SYDENOR.Common.Dto;
using BRITEVEX.SkuHandler.API.Dto;

namespace BRITEVEX.ShinyWand.Api.Model.Dto
{
    public class ShinyWandRewardDto : IDto
    {
        public string skuId = "0";
        public SkuDataDto skuData;
    }
}
