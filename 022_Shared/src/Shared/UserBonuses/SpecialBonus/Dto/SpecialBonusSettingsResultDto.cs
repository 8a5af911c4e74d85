/*
 * Settings payload whose SKU units the model builder maps one to one.
 */
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;

namespace BRITEVEX.Shared.UserBonuses.SpecialBonus.Dto
{
    public class SpecialBonusSettingsDto
    {
        public TimeBonusesSkuUnitsDto[] skuUnits;
    }
}
