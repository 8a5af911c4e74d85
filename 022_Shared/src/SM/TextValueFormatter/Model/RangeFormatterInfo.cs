/*
 * Pairs a numeric range with the formatter used for values that fall inside it.
 */
using SM.TextValueFormatter.Contracts;

namespace SM.TextValueFormatter.Model
{
    public class RangeFormatterInfo
    {
        public readonly FormatRangeInfo Range;
        public readonly IValueFormatter Formatter;

        public RangeFormatterInfo(FormatRangeInfo range, IValueFormatter formatter)
        {
            Range = range;
            Formatter = formatter;
        }
    }
}
