/*
 * Half-open numeric range [Min, Max): a value equal to Max belongs to the next range, not to this
 * one.
 */
namespace SM.TextValueFormatter.Model
{
    public class FormatRangeInfo
    {
        public readonly double Min;
        public readonly double Max;

        public FormatRangeInfo(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public bool Contains(double value)
        {
            return value >= Min && value < Max;
        }
    }
}
