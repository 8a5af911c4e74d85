/*
 * Shuffle outcome for a lotto bonus: the winning ball ids and two bonus values, tied to a bonus id
 * through the base.
 */
namespace BRITEVEX.TimeBonuses.API.Model.LottoBonus.Shuffle
{
    public class LottoBonusShuffleModel : TimeBonusesProcessActionModelBase
    {
        public readonly int[] WinBallIds;
        public readonly double SpecialBonusValue;
        public readonly double TrsBonusValue;

        public LottoBonusShuffleModel(string bonusId, int[] winBallIds, double specialBonusValue, double trsBonusValue)
            : base(bonusId)
        {
            WinBallIds = winBallIds;
            SpecialBonusValue = specialBonusValue;
            TrsBonusValue = trsBonusValue;
        }

        /// <summary>
        /// The new modifier hides the base class's Empty, so which instance callers get depends on
        /// the static type they name.
        /// </summary>
        public new static readonly LottoBonusShuffleModel Empty = new LottoBonusShuffleModel(string.Empty, new int[0], 0, 0);
    }
}
