using System.Collections.Generic;

namespace BRITEVEX.Arena.Arena.LottoBonus.Models
{
    /// <summary>
    /// How a lotto bonus screen ended: with a spin (the balls' multipliers and the bonus won, which the premium lotto
    /// that may follow starts from) or with nothing (closed, failed, cancelled).
    /// </summary>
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
