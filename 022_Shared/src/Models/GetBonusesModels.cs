/*
 * Adds a coin-amount read to the time-bonus SKU unit model, which returns SkuData.amount only when
 * SkuId is zero and SkuData is present, and 0 otherwise.
 */
using BRITEVEX.Bonuses.API.Models;
using SYDENOR.Common.Model;
using BRITEVEX.UserBonuses.API.Model.Dto;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
// ReSharper disable once CheckNamespace

namespace BRITEVEX.TimeBonuses.API.Extension
{
    public static class TimeBonusesExtensions
    {
        public static double GetCoinsAmount(this TimeBonusesSkuUnitModel model)
        {
            if (model.SkuId != 0 || model.SkuData == null)
            {
                return 0;
            }
            return model.SkuData.amount;
        }
    }
}
