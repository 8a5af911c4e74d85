namespace BRITEVEX.TimeBonuses.API.Model.LottoBonus.Shuffle
{
    // a lotto draw: the balls won (ids of the settings' balls) and the special bonus and TRS points it pays before the
    // balls' multiplier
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

        public new static readonly LottoBonusShuffleModel Empty = new LottoBonusShuffleModel(string.Empty, new int[0], 0, 0);
    }
}
