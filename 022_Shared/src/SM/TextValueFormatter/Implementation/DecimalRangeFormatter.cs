using System.Globalization;
using SM.TextValueFormatter.Contracts;

namespace SM.TextValueFormatter.Implementation
{
    // Comma-separated with up to two decimals: 1234.5 -> "1,234.5", 0.25 -> "0.25", 3 -> "3".
    // Decimals past the second are cut, not rounded, so a value never shows more than it is.
    public class DecimalRangeFormatter : IValueFormatter
    {
        public string Format(double value)
        {
            var shown = System.Math.Truncate(value * 100) / 100;
            return shown.ToString("#,0.##", CultureInfo.InvariantCulture);
        }
    }
}
