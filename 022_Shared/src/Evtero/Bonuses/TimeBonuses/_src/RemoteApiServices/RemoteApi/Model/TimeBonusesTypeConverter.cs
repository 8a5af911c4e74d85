/*
 * Maps a BonusTypeId to the string key of its bonus family through a fixed dictionary. It throws
 * NotSupportedException for any type the dictionary does not list.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.TimeBonuses.RemoteApi
{
    public static class TimeBonusesTypeConverter
    {
        private const string MegaBonusKey = "mega-bonus";
        private const string SpecialBonusKey = "special-bonus";
        private const string LottoBonusKey = "lotto-bonus";
        private const string StarDiceBonusKey = "star-dice-bonus";

        /// <summary>
        /// Two pairs share a key: MegaBonus and GoldenSpin both map to the mega bonus key, and
        /// LottoBonus and LottoBonusPremium both map to the lotto key. A key therefore cannot be
        /// mapped back to a single type.
        /// </summary>
        private static readonly Dictionary<BonusTypeId, string> BonusTypesStrings = new Dictionary<BonusTypeId, string>()
        {
            {BonusTypeId.MegaBonus, MegaBonusKey},
            {BonusTypeId.GoldenSpin, MegaBonusKey},
            {BonusTypeId.SpecialBonus, SpecialBonusKey},
            {BonusTypeId.LottoBonus, LottoBonusKey},
            {BonusTypeId.LottoBonusPremium, LottoBonusKey},
            {BonusTypeId.StarDice, StarDiceBonusKey}
        };

        public static string GetName(BonusTypeId bonusTypeId)
        {
            // Checking first means an unlisted type raises a NotSupportedException that names the
            // type, rather than the KeyNotFoundException the indexer would throw.
            if (!BonusTypesStrings.ContainsKey(bonusTypeId))
            {
                throw new NotSupportedException(
                    $"Time bonus with type {bonusTypeId} not supported");
            }

            return BonusTypesStrings[bonusTypeId];
        }
    }
}
