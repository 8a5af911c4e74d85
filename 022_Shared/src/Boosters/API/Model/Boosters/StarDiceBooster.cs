/*
 * Star Dice booster: a timed booster with no multiplier, marked golden or not and not golden by
 * default.
 */
namespace BRITEVEX.Boosters.API.Model.Boosters
{
    public class StarDiceBooster : BoosterBase
    {
        public readonly bool IsGolden;
        public StarDiceBooster(long timeToFinish, bool isGolden = false) : base(timeToFinish)
        {
            IsGolden = isGolden;
        }

        public override BoosterType Type => BoosterType.StarDice;
    }
}
