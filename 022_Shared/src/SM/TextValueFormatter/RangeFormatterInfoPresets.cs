/*
 * Ready-made range tables for RangeFormatContainer. Most split at one threshold, with
 * comma-grouped whole numbers below it and K/M/B/T suffixes from it on. The double table uses
 * three bands instead.
 */
using SM.TextValueFormatter.Implementation;
using SM.TextValueFormatter.Model;

namespace SM.TextValueFormatter
{
    public static class RangeFormatterInfoPresets
    {
        public static readonly RangeFormatterInfo[] DefaultRangeFormatterInfos = Split(1000000000);

        /// <summary>
        /// A threshold of double.MinValue leaves the first range empty, so every value takes the
        /// suffix form.
        /// </summary>
        public static readonly RangeFormatterInfo[] SimpleRangeFormatContainer = Split(double.MinValue);

        public static readonly RangeFormatterInfo[] ShortRangeFormatterInfos = Split(10000);

        public static readonly RangeFormatterInfo[] FastCashPromotionRangeFormatterInfos = Split(1000000);

        public static readonly RangeFormatterInfo[] SimpleCashRangeFormatterInfos = Split(1000000);

        /// <summary>
        /// A value of exactly 1000 lands in the comma band, and exactly 1,000,000 in the suffix
        /// band, because each range excludes its upper bound.
        /// </summary>
        public static readonly RangeFormatterInfo[] DoubleRangeFormatterInfos =
        {
            new RangeFormatterInfo(new FormatRangeInfo(double.MinValue, 1000), new DecimalRangeFormatter()),
            new RangeFormatterInfo(new FormatRangeInfo(1000, 1000000), new CommaSeparatedRangeFormatter()),
            new RangeFormatterInfo(new FormatRangeInfo(1000000, double.MaxValue), new SimpleDigitRangeFormatter())
        };

        /// <summary>
        /// Example with a threshold of 10000: 9999 gives "9,999" and 10000 gives "10K".
        /// </summary>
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
