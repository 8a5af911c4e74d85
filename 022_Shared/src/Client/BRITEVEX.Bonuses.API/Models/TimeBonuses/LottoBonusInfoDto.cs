/*
 * Lotto bonus streak data as an IDto: the consecutive days, the required days and the days to the
 * next bonus.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Bonuses.API.Models.TimeBonuses
{
    public class LottoBonusInfoDto : IDto
    {
        public int numberOfConsecutiveDays;
        public int requiredNumberOfDays;
        public int timeToNextBonusInDays;
    }
}
