/*
 * Builds a SpecialBonusSettingsModel from interval info and sku units. It falls back to Empty for
 * a DTO of another type, missing interval info or sku units, or no coins sku unit. Named entries
 * in intervalMultipliers set the turbo and recent-payer flags, and named entries in the coins
 * unit's multiplierInfos supply the club and pras multipliers.
 */
using System.Linq;
using SYDENOR.Common.Model;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Settings;

namespace BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.SpecialBonus
{
    public class SpecialBonusSettingsModelBuilder : ISettingsModelBuilder
    {
        private const string TurboId = "turbo";
        private const string ClubMultiplierId = "clubRatio";
        private const string PrasMultiplierId = "prasRatio";
        private const string RecentPayerId = "recentPayer";
        
        public bool CanBuild(BonusTypeId bonusTypeId)
        {
            return bonusTypeId == BonusTypeId.SpecialBonus;
        }

        public TimeBonusSettingsModelBase Build(object dto)
        {
            if (!(dto is SpecialBonusSettingsDto specialBonusSettingsDto))
            {
                return SpecialBonusSettingsModel.Empty;
            }

            if (specialBonusSettingsDto.intervalInfo == null ||
                specialBonusSettingsDto.skuUnits == null)
            {
                return SpecialBonusSettingsModel.Empty;
            }

            bool turboIsAvailable = false;
            double turboMultiplier = 0;
            // A turbo entry being present is enough to mark turbo available. The first such
            // entry's value becomes the multiplier, or 0 if that value is null.
            if (specialBonusSettingsDto.intervalInfo.intervalMultipliers.Any(x => x.Name == TurboId))
            {
                turboIsAvailable = true;
                turboMultiplier = specialBonusSettingsDto.intervalInfo.intervalMultipliers
                    .FirstOrDefault(x => x.Name == TurboId)?.value ?? 0;
            }
            
            // Only the first coins unit is used, and without one the builder returns Empty.
            var coinsSkuUnit = specialBonusSettingsDto.skuUnits.FirstOrDefault(x => x.skuId == SkuId.Coins);
            if (coinsSkuUnit == null)
            {
                return SpecialBonusSettingsModel.Empty;
            }

            // Both multipliers default to 0 when multiplierInfos is null or lacks the named entry.
            // The pras value is narrowed to float for the model.
            double clubMultiplierValue = coinsSkuUnit.multiplierInfos
                ?.FirstOrDefault(x => x.Name == ClubMultiplierId)?.value ?? 0;
            float prasMultiplierValue = (float)(coinsSkuUnit.multiplierInfos
                ?.FirstOrDefault(x => x.Name == PrasMultiplierId)?.value ?? 0);
            
            // Recent payer status is simply whether an entry with that name exists among the
            // interval multipliers, whatever its value.
            return new SpecialBonusSettingsModel(specialBonusSettingsDto.intervalInfo.intervalInSec,
                specialBonusSettingsDto.intervalInfo.intervalMultipliers.Any(x => x.Name == RecentPayerId),
                turboIsAvailable, turboMultiplier, coinsSkuUnit.skuData.amount, clubMultiplierValue, prasMultiplierValue);
        }
    }
}
