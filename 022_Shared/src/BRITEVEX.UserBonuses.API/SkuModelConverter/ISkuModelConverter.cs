using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.UserBonuses.API.Model.Dto;

namespace BRITEVEX.UserBonuses.API.SkuModelConverter
{
    // Turns a user bonus' sku unit, as the server sends it, into the sku model the sku handlers take.
    public interface ISkuModelConverter
    {
#pragma warning disable 618 // the dto is marked obsolete for callers outside the user bonus service
        SkuModel Convert(UserBonusSkuUnitDto dto);
#pragma warning restore 618
    }
}
