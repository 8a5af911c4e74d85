/*
 * Immutable copy of the special bonus DTO's collected count and seconds until the next bonus.
 * Empty is a shared instance built from a default DTO.
 */
using BRITEVEX.Bonuses.API.Models.TimeBonuses;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Model
{
    public class SpecialBonusInfoModel
    {
        public readonly int CollectedCount;
        public readonly int TimeToNextBonusInSec;

        public SpecialBonusInfoModel(SpecialBonusInfoDto dto)
        {
            CollectedCount = dto.collectedCount;
            TimeToNextBonusInSec = dto.timeToNextBonusInSec;
        }

        public static readonly SpecialBonusInfoModel Empty =
            new SpecialBonusInfoModel(new SpecialBonusInfoDto());
    }
}
