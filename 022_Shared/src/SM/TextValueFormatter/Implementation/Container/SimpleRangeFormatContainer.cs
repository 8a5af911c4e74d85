/*
 * Range formatter using the simple preset, where every value in [MinValue, MaxValue) goes to the
 * suffix formatter.
 */
using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter.Implementation.Container
{
    public class SimpleRangeFormatContainer : RangeFormatContainer
    {
        protected override RangeFormatterInfo[] RangeFormatterInfos => RangeFormatterInfoPresets.SimpleRangeFormatContainer;
    }
}
