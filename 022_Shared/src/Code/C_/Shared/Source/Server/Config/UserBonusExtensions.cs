/*
 * Extension helpers that read rewards and timing from user bonuses. The amount helpers sum every
 * sku unit whose sku id matches, so several units of one sku add up, and they return 0 when none
 * match. TryGetBonusValue builds on GetRewardAmountBySku. Expiry is measured against the current
 * UTC time.
 */
using System;
using System.Linq;
using SYDENOR.Common.Model;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Model.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API.Extension
{
    public static class UserBonusExtensions
    {
        /// <summary>
        /// Returns coin amount, that user receives with this user bonus; if no coins are in a user bonus, returns 0
        /// </summary>
        public static double GetCoinRewardAmount(this UserBonus userBonus)
        {
            return userBonus.GetRewardAmountBySku(SkuId.Coins);
        }

        public static double GetRewardAmountBySku(this UserBonus userBonus, SkuId skuId)
        {
            double result = 0;
            foreach (UserBonusSkuUnitDto skuUnit in userBonus.SkuUnits)
            {
                if (skuUnit.skuId == skuId)
                {
                    // ExtraPicks units count their pickAmount, and every other sku counts amount.
                    // Two coin units of 100 and 50 give 150.
                    result += skuId == SkuId.ExtraPicks ? skuUnit.skuData.pickAmount : skuUnit.skuData.amount;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns coin amount, that user receives with this user bonus; if no coins are in a user bonus, returns 0
        /// </summary>
        public static double GetCoinRewardAmount(this CollectUserBonusResponse response)
        {
            var result = 0d;
            // Reads the collected results rather than the bonus's own units, and sums only Coins
            // amounts.
            foreach (UserBonusSkuUnitResultModel skuUnitResult in response.SkuUnitResults)
            {
                if (skuUnitResult.SkuUnit.skuId == SkuId.Coins)
                {
                    result += skuUnitResult.SkuUnit.skuData.amount;
                }
            }

            return result;
        }

        public static bool TryGetBonusValue(this UserBonus bonus, out double bonusValue)
        {
            bonusValue = 0.0;
            // Tries distinct sku ids in order of first appearance and returns true with the first
            // positive total; on false, bonusValue holds the last total checked, or 0 when there
            // are no units.
            foreach (var skuId in bonus.SkuUnits.Select(skuUnit => skuUnit.skuId).Distinct())
            {
                bonusValue = bonus.GetRewardAmountBySku(skuId);
                if (bonusValue > 0)
                {
                    return true;
                }
            }
            return false;
        }
     
        public static bool IsPachinkoHeatUserBonus(this UserBonus userBonus)
        {
            var result = false;
            // Only the first sku unit is inspected; no units or missing sku data means false.
            if (userBonus.SkuUnits.Length > 0 && userBonus.SkuUnits[0].skuData != null)
            {
                result = userBonus.SkuUnits[0].skuData.boardId == "pachinko-heat";
            }

            return result;
        }

        public static bool IsDashesBonusType(this BonusTypeId bonusType)
        {
            // Exactly these three bonus types count as dashes.
            var dashBonusTypes = new[]
            {
                BonusTypeId.RegularDash,
                BonusTypeId.DashBar,
                BonusTypeId.SuperDash,
            };

            return dashBonusTypes.Contains(bonusType);
        }


        public static TimeSpan TimeToExpiration(this UserBonus userBonus)
        {
            return userBonus.ExpirationTimeUTC - DateTime.UtcNow;
        }

        public static bool IsExpired(this UserBonus userBonus)
        {
            // A bonus is already expired at the exact expiration instant, because zero remaining
            // time counts.
            return userBonus.TimeToExpiration() <= TimeSpan.Zero;
        }
   }
}
