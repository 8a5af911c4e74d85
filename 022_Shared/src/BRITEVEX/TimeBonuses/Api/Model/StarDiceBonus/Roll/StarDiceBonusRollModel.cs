/*
 * Immutable result of a star dice roll: the winning face id, its multiplier and two amounts, plus
 * the bonus id held by the base model.
 */
namespace BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Roll
{
    public class StarDiceBonusRollModel : TimeBonusesProcessActionModelBase
    {
        public readonly int WinFaceId;
        public readonly double Multiplier;
        public readonly double SpecialBonusAmount;
        public readonly double CoinsAmount;

        public StarDiceBonusRollModel(string bonusId, int winFaceId, double multiplier, double specialBonusAmount, double coinsAmount)
            : base(bonusId)
        {
            WinFaceId = winFaceId;
            Multiplier = multiplier;
            SpecialBonusAmount = specialBonusAmount;
            CoinsAmount = coinsAmount;
        }

        /// <summary>
        /// The new modifier hides the base Empty, so this type exposes its own Empty with an empty
        /// id and zero values.
        /// </summary>
        public new static readonly StarDiceBonusRollModel Empty = new StarDiceBonusRollModel(string.Empty, 0, 0, 0, 0);
    }
}
