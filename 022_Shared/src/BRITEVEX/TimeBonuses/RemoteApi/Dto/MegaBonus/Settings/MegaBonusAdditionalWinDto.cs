/*
 * Wire data for an additional win on a wheel wedge: a type string, a multiplier and one SKU unit.
 */
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Settings
{
    public class MegaBonusAdditionalWinDto
    {
        public string type;
        public double multiplier;
        public TimeBonusesSkuUnitsDto skuUnit;
    }
}
