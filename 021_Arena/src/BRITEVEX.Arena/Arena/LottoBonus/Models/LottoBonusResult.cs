/*
 * Holds a lotto bonus outcome. Success depends only on Multipliers being non-null, so the shared
 * Nothing instance, built with null and zero, always reports failure.
 */
using System.Collections.Generic;

namespace BRITEVEX.Arena.Arena.LottoBonus.Models
{
    public class LottoBonusResult
    {
        public static readonly LottoBonusResult Nothing = new LottoBonusResult(null, 0);

        public readonly List<double> Multipliers;
        public readonly double BonusValue;

        public LottoBonusResult(List<double> multipliers, double bonusValue)
        {
            Multipliers = multipliers;
            BonusValue = bonusValue;
        }

        public bool IsSuccess
        {
            get { return Multipliers != null; }
        }
    }
}
