using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter.Implementation.Container
{
    // Values that may hold a fraction (paytable payouts times the bet, icon multipliers): up to two decimals
    // below a thousand, whole comma-separated numbers up to a million, the short form above.
    public class DoubleRangeFormatContainer : RangeFormatContainer
    {
        protected override RangeFormatterInfo[] RangeFormatterInfos => RangeFormatterInfoPresets.DoubleRangeFormatterInfos;
    }
}
