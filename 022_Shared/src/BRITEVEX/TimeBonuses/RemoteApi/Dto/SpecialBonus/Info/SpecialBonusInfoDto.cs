/*
 * Wire special bonus state: the collected count and the seconds to the next bonus.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Info
{
    public class SpecialBonusInfoDto
    {
        public int collectedCount;
        public long timeToNextBonusInSec;
    }
}
