/*
 * Immutable copy of a current time bonus DTO. Empty is one shared instance built from a default
 * DTO, so its fields hold that DTO's default values.
 */
using BRITEVEX.Bonuses.API.Models.TimeBonuses;
using XLog;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Model
{
    public class CurrentBonusInfoModel
    {
        public readonly int BonusTypeId;
        public readonly bool Extra;
        public readonly bool Ready;

        public CurrentBonusInfoModel(CurrentBonusInfoDto dto)
        {
            // The DTO's bonus type is stored through an int cast.
            BonusTypeId = (int)dto.bonusTypeId;
            Extra = dto.extra;
            Ready = dto.ready;
        }

        public static readonly CurrentBonusInfoModel Empty =
            new CurrentBonusInfoModel(new CurrentBonusInfoDto());
    }
}
