/*
 * Level Boom booster: a multiplier booster that also carries a second multiplier and a level last
 * digit.
 */
namespace BRITEVEX.Boosters.API.Model.Boosters
{
    public class LevelBoomBooster : MultiplierBooster
    {
        public readonly double SecondMultiplier;
        public readonly int LastDigit;

        public LevelBoomBooster(long timeToFinish, double multiplier, double secondMultiplier, int lastDigit) : base(timeToFinish, multiplier)
        {
            SecondMultiplier = secondMultiplier;
            LastDigit = lastDigit;
        }

        public override BoosterType Type => BoosterType.LevelBoom;
    }
}
