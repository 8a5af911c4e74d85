/*
 * One wheel segment, holding its value, weight, multiplier, id and special flag.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Model.LuckySpin;

    public class BonusSegment
    {
        public int value;

        public int weight;

        public double multiplier;

        public int segmentId;

        public bool specialSegment;
    }
}
