/*
 * Wire lotto bonus streak data: the consecutive days, the required days and the days left to the
 * next bonus.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Info
{
    public class LottoBonusInfoDto
    {
        public int numberOfConsecutiveDays;
        public int requiredNumberOfDays;
        public int timeToNextBonusInDays;
    }
}
