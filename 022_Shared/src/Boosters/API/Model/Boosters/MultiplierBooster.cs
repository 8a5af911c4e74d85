/*
 * Base for boosters that hold one fixed multiplier alongside the inherited countdown.
 */
namespace BRITEVEX.Boosters.API.Model.Boosters
{
    public abstract class MultiplierBooster : BoosterBase
    {
        public readonly double Multiplier;

        protected MultiplierBooster(long timeToFinish, double multiplier) : base(timeToFinish)
        {
            Multiplier = multiplier;
        }
    }
}
