/*
 * Range formatter using the cash preset: comma-grouped numbers below one million, unit suffixes
 * from one million on.
 */
using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter.Implementation.Container
{
    public class SimpleCashRangeFormatContainer : RangeFormatContainer
    {
        protected override RangeFormatterInfo[] RangeFormatterInfos => RangeFormatterInfoPresets.SimpleCashRangeFormatterInfos;
    }
}
