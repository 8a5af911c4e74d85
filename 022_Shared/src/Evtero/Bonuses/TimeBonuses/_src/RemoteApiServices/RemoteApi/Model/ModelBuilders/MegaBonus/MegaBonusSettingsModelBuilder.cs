/*
 * Turns a mega bonus settings DTO into a MegaBonusSettingsModel, or returns
 * MegaBonusSettingsModel.Empty when the DTO is of another type or any wedge lacks required data.
 * After the checks pass, each wedge becomes a MegaBonusWedge with its base amount, an optional trs
 * amount and two multipliers scaled by 100. The wheel-wide base and pras multipliers come from the
 * first wedge's first total sku unit. CanBuild accepts both MegaBonus and GoldenSpin, so both
 * types share this layout.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.MegaBonus.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Settings;

namespace BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.MegaBonus
{
    public class MegaBonusSettingsModelBuilder : ISettingsModelBuilder
    {
        private const string TrsTypeId = "trsBonus";
        private const string FriendsBonusId = "friendsBonus";
        private const string PrassMultiplierInfoName = "prasRatio";
        private const string BaseMultiplierInfoName = "baseMultiplier";

        public bool CanBuild(BonusTypeId bonusTypeId)
        {
            return bonusTypeId == BonusTypeId.MegaBonus || bonusTypeId == BonusTypeId.GoldenSpin;
        }

        public TimeBonusSettingsModelBase Build(object dto)
        {
            if (!(dto is MegaBonusSettingsDto dataModel))
            {
                return MegaBonusSettingsModel.Empty;
            }

            // Every wedge must have additional wins that include a friends bonus entry, at least
            // one sku unit, and a first total sku unit with sku data. A wedge whose totalSkuUnits
            // is null also fails, because the null-conditional chain yields null. These checks let
            // the loop below call First without further guards.
            if (dataModel.wheel == null || dataModel.wheel.wedges.Any(aw => aw.additionalWins.IsNullOrEmpty()) ||
                dataModel.wheel.wedges.Any(aw => aw.additionalWins.All(x => x.type != FriendsBonusId)) ||
                dataModel.wheel.wedges.Any(su => su.skuUnits.IsNullOrEmpty()) ||
                dataModel.wheel.wedges.Any(tsu => tsu.totalSkuUnits?.First().skuData == null))
            {
                return MegaBonusSettingsModel.Empty;
            }

            var wedges = new List<MegaBonusWedge>();

            foreach (var wedgeDto in dataModel.wheel.wedges)
            {
                // Without a trs win the wedge keeps amount 0 and personal multiplier 1. With one,
                // the amount comes from the win's sku data and its multiplier is times 100, so
                // 0.25 becomes 25.
                double amount = 0;
                double personalAmountMultiplier = 1;
                if (wedgeDto.additionalWins.Any(x => x.type == TrsTypeId))
                {
                    var tsrAdditionalWinDto = wedgeDto.additionalWins.First(x => x.type == TrsTypeId);
                    amount = tsrAdditionalWinDto.skuUnit.skuData.amount;
                    personalAmountMultiplier = tsrAdditionalWinDto.multiplier * 100;
                }

                // The base amount is the first sku unit's amount, and the friends bonus multiplier
                // is also scaled by 100. The validation above ensures both lookups find an
                // element.
                wedges.Add(
                    new MegaBonusWedge(
                        wedgeDto.id,
                        wedgeDto.colorId,
                        wedgeDto.skuUnits.First().skuData.amount,
                        amount,
                        personalAmountMultiplier,
                        wedgeDto.additionalWins.First(x => x.type == FriendsBonusId).multiplier * 100)
                );
            }

            var baseMultiplier = 0d;
            var prassMultiplier = 0d;

            // A null or empty multiplierInfos leaves both multipliers at 0, because a null Length
            // makes the lifted comparison false. Each value stays 0 if its named entry is absent.
            if (dataModel.wheel.wedges.First().totalSkuUnits?.First().multiplierInfos?.Length > 0)
            {
                var baseMultiplierInfo = dataModel.wheel.wedges.First().totalSkuUnits.First().multiplierInfos
                    .FirstOrDefault(i => i.name == BaseMultiplierInfoName);
                if (baseMultiplierInfo != null)
                {
                    baseMultiplier = baseMultiplierInfo.value;
                }

                var prasMultiplierInfo = dataModel.wheel.wedges.First().totalSkuUnits.First().multiplierInfos
                    .FirstOrDefault(i => i.name == PrassMultiplierInfoName);
                if (prasMultiplierInfo != null)
                {
                    prassMultiplier = prasMultiplierInfo.value;
                }
            }

            // The third argument is the largest Amount among the built wedges.
            return new MegaBonusSettingsModel(wedges.ToArray(), baseMultiplier, wedges.Max(x => x.Amount),
                prassMultiplier);
        }
    }
}
