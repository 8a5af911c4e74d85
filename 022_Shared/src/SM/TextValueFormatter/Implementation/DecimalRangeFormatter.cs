/*
 * Keeps at most two decimals, truncating rather than rounding, and groups thousands with commas:
 * 1234.5678 gives "1,234.56" and 2.5 gives "2.5".
 */
using System.Globalization;
using SM.TextValueFormatter.Contracts;

namespace SM.TextValueFormatter.Implementation
{
    public class DecimalRangeFormatter : IValueFormatter
    {
        public string Format(double value)
        {
            var shown = System.Math.Truncate(value * 100) / 100;
            return shown.ToString("#,0.##", CultureInfo.InvariantCulture);
        }
    }
}
