/*
 * Range formatter using the default preset: comma-grouped whole numbers below one billion, unit
 * suffixes from there on.
 */
using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter.Implementation.Container
{
    public class DefaultRangeFormatContainer : RangeFormatContainer
    {
        protected override RangeFormatterInfo[] RangeFormatterInfos => RangeFormatterInfoPresets.DefaultRangeFormatterInfos;
    }
}
