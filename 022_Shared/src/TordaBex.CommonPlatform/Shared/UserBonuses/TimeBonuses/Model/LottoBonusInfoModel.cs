/*
 * Immutable copy of the lotto bonus DTO's day counters: consecutive days, days until the next
 * bonus and days required. Empty is one shared instance built from a default-constructed DTO.
 */
using BRITEVEX.Bonuses.API.Models.TimeBonuses;
using XLog;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Model
{
    public class LottoBonusInfoModel
    {
        public readonly int NumberOfConsecutiveDays;
        public readonly int TimeToNextBonusInDays;
        public readonly int RequiredNumberOfDays;

        public LottoBonusInfoModel(LottoBonusInfoDto dto)
        {
            NumberOfConsecutiveDays = dto.numberOfConsecutiveDays;
            TimeToNextBonusInDays = dto.timeToNextBonusInDays;
            RequiredNumberOfDays = dto.requiredNumberOfDays;
        }
        
        public static readonly LottoBonusInfoModel Empty =
            new LottoBonusInfoModel(new LottoBonusInfoDto());
    }
}
