using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter.Implementation.Container
{
    // Cash amounts of the machines' win popups: full numbers below a million, the short form above.
    public class SimpleCashRangeFormatContainer : RangeFormatContainer
    {
        protected override RangeFormatterInfo[] RangeFormatterInfos => RangeFormatterInfoPresets.SimpleCashRangeFormatterInfos;
    }
}
