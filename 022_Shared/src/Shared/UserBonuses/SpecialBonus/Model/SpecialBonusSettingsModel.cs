/*
 * Holds the SKU units for special bonus settings and derives the bonus value from the first unit
 * whose SkuId is Coins, using GetCoinsAmount; with no such unit the value is 0.
 */
using SYDENOR.Common.Model;
using BRITEVEX.TimeBonuses.API.Extension;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using System.Linq;

namespace BRITEVEX.Shared.UserBonuses.SpecialBonus.Model
{
    public class SpecialBonusSettingsModel
    {
        public readonly TimeBonusesSkuUnitModel[] SkuUnits;

        public SpecialBonusSettingsModel(TimeBonusesSkuUnitModel[] skuUnits)
        {
            SkuUnits = skuUnits;
        }

        public double SpecialBonusValue
        {
            get
            {
                var firstSkyUnit = SkuUnits.FirstOrDefault(s => s.SkuId == SkuId.Coins);

                if (firstSkyUnit == null)
                {
                    return 0;
                }

                return firstSkyUnit.GetCoinsAmount();
            }
        }

        /// <summary>
        /// Shared instance backed by an empty array, so SpecialBonusValue on it returns 0.
        /// </summary>
        public static readonly SpecialBonusSettingsModel Empty = new SpecialBonusSettingsModel(new TimeBonusesSkuUnitModel[0]);
    }
}
