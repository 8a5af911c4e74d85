/*
 * Wire special bonus settings: the interval info and the SKU units with their multipliers.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Settings
{
    public class SpecialBonusSettingsDto
    {
        public SpecialBonusIntervalInfoDto intervalInfo;
        public SpecialBonusSkuUnitDto[] skuUnits;
    }
}
