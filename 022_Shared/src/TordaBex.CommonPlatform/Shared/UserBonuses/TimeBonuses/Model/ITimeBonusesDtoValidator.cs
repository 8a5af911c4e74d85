/*
 * Contract for validating the current, special and lotto time-bonus DTOs, one IsValid overload for
 * each.
 */
using BRITEVEX.Bonuses.API.Models.TimeBonuses;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Model
{
    public interface ITimeBonusesDtoValidator
    {
        bool IsValid(CurrentBonusInfoDto dto);

        bool IsValid(SpecialBonusInfoDto dto);

        bool IsValid(LottoBonusInfoDto dto);
    }
}
