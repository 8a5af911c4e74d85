/*
 * Special bonus state as an IDto; the seconds to the next bonus are an int.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Bonuses.API.Models.TimeBonuses
{
    public class SpecialBonusInfoDto : IDto
    {
        public int collectedCount;
        public int timeToNextBonusInSec;
    }
}
