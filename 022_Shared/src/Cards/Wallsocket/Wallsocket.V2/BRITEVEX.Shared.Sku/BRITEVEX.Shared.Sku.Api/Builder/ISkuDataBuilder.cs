/*
 * Builds a SkuDataModelBase from a SKU id and its raw DTO.
 */
using BRITEVEX.SkuHandler.API.Dto;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace BRITEVEX.SkuHandler.API.Builder
{
    public interface ISkuDataBuilder
    {
        SkuDataModelBase BuildSkuData(string skuId, SkuDataDto rawSkuDta);
    }
}
