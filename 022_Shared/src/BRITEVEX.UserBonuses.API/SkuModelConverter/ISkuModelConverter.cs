/*
 * Converts a bonus SKU unit DTO into a SkuModel.
 */
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.UserBonuses.API.Model.Dto;

namespace BRITEVEX.UserBonuses.API.SkuModelConverter
{
    public interface ISkuModelConverter
    {
#pragma warning disable 618
        SkuModel Convert(UserBonusSkuUnitDto dto);
#pragma warning restore 618
    }
}
