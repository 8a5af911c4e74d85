/*
 * Wedge total SKU unit, extended with an array of named multipliers.
 */
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Settings
{
    public class MegaBonusTotalSkuUnitDto : TimeBonusesSkuUnitsDto
    {
        public MegaBonusMultiplierInfoDto[] multiplierInfos;
    }
}
