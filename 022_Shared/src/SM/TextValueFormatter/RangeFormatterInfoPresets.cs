using SM.TextValueFormatter.Implementation;
using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter
{
    // Where amounts switch from the full comma-separated number to the short unit form.
    public static class RangeFormatterInfoPresets
    {
        // Full numbers up to a billion (win and balance texts).
        public static readonly RangeFormatterInfo[] DefaultRangeFormatterInfos = Split(1000000000);

        // Short form everywhere.
        public static readonly RangeFormatterInfo[] SimpleRangeFormatContainer = Split(double.MinValue);

        // Narrow labels: full numbers below ten thousand.
        public static readonly RangeFormatterInfo[] ShortRangeFormatterInfos = Split(10000);

        // Fast cash promotion panel: full numbers below a million.
        public static readonly RangeFormatterInfo[] FastCashPromotionRangeFormatterInfos = Split(1000000);

        // Cash wins of the machines' popups: full numbers below a million (as the fast cash panel).
        public static readonly RangeFormatterInfo[] SimpleCashRangeFormatterInfos = Split(1000000);

        // Fractional values: two decimals below a thousand, whole numbers below a million, short form above.
        public static readonly RangeFormatterInfo[] DoubleRangeFormatterInfos =
        {
            new RangeFormatterInfo(new FormatRangeInfo(double.MinValue, 1000), new DecimalRangeFormatter()),
            new RangeFormatterInfo(new FormatRangeInfo(1000, 1000000), new CommaSeparatedRangeFormatter()),
            new RangeFormatterInfo(new FormatRangeInfo(1000000, double.MaxValue), new SimpleDigitRangeFormatter())
        };

        private static RangeFormatterInfo[] Split(double shortFrom)
        {
            return new[]
            {
                new RangeFormatterInfo(new FormatRangeInfo(double.MinValue, shortFrom), new CommaSeparatedRangeFormatter()),
                new RangeFormatterInfo(new FormatRangeInfo(shortFrom, double.MaxValue), new SimpleDigitRangeFormatter())
            };
        }
    }
}
