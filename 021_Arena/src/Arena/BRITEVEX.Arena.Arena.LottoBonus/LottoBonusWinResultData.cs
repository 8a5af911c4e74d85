/*
 * Mutable value type carrying one lotto bonus win: base, multiplier, multiplied and TRS values,
 * loyalty percentages, the user's status, and share and boost flags.
 */
namespace BRITEVEX.Arena.Arena.LottoBonus
{
    using System.Collections.Generic;

    using BRITEVEX.Trs.API.Model.Loyalty;

    public struct LottoBonusWinResultData
    {
        public double BonusValue;
        public double Multiplier;
        public double MultipliedBonusValue;
        public double TrsBonusValue;
        /// <summary>
        /// A dictionary is a reference type, so copies of this struct share one dictionary; in a
        /// default instance it is null.
        /// </summary>
        public Dictionary<LoyaltyStatus, double> LoyaltyPercents;
        public LoyaltyStatus UserLoyaltyStatus;
        public bool IsShareAvailable;
        public bool IsBoosted;
    }
}
