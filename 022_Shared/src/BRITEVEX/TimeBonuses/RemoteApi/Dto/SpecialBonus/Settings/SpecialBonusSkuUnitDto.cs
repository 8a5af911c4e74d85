/*
 * SKU unit of the special bonus, extended with an array of named multipliers.
 */
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Settings
{
    public class SpecialBonusSkuUnitDto : TimeBonusesSkuUnitsDto
    {
        public SpecialBonusMultiplierInfoDto[] multiplierInfos;
    }
}
