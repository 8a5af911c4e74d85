/*
 * Wire result of a star dice roll: the bonus id, the winning face, the special bonus SKU units and
 * the total SKU units.
 */
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Roll
{
    public class StarDiceBonusRollDto
    {
        public string bonusId;
        public StarDiceFaceDto winFace;
        public TimeBonusesSkuUnitsDto[] specialBonusSkuUnits;
        public TimeBonusesSkuUnitsDto[] totalSkuUnits;
    }
}
