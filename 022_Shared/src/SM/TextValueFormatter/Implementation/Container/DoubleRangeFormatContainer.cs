/*
 * Range formatter using the double preset: two decimals below 1000, commas below a million,
 * suffixes from a million on.
 */
using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter.Implementation.Container
{
    public class DoubleRangeFormatContainer : RangeFormatContainer
    {
        protected override RangeFormatterInfo[] RangeFormatterInfos => RangeFormatterInfoPresets.DoubleRangeFormatterInfos;
    }
}
