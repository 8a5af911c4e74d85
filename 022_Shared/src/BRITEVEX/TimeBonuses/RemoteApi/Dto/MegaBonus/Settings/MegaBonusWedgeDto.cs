/*
 * Wire data for one wheel wedge: its id, its color id, its base SKU units, its additional wins and
 * its total SKU units with multiplier details.
 */
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Settings
{
    public class MegaBonusWedgeDto
    {
        public int id;
        public int colorId;
        public TimeBonusesSkuUnitsDto[] skuUnits;
        public MegaBonusAdditionalWinDto[] additionalWins;
        public MegaBonusTotalSkuUnitDto[] totalSkuUnits;
    }
}
