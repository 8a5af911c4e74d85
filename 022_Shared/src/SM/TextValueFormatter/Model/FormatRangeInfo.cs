namespace SM.TextValueFormatter.Model
{
    // A half-open range of values [Min, Max).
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
