/*
 * Turns a special bonus settings DTO into the SpecialBonusSettingsModel type that
 * ISpecialBonusService.GetSettings returns.
 */
using BRITEVEX.Shared.UserBonuses.SpecialBonus.Dto;

namespace BRITEVEX.Shared.UserBonuses.SpecialBonus.Model
{
    public interface ISpecialBonusModelBuilder
    {
        SpecialBonusSettingsModel BuildSettingsModel(SpecialBonusSettingsDto dto);
    }
}
