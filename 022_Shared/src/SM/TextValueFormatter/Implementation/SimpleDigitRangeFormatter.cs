/*
 * Shortens a number with a K, M, B or T suffix and keeps two truncated decimals.
 */
using System;
using System.Globalization;
using SM.TextValueFormatter.Contracts;

namespace SM.TextValueFormatter.Implementation
{
    public class SimpleDigitRangeFormatter : IValueFormatter
    {
        private static readonly string[] Units = { "", "K", "M", "B", "T" };

        public string Format(double value)
        {
            var magnitude = Math.Abs(value);
            var unit = 0;
            // Divides by 1000 per step and stops at T, so 5e15 becomes "5000T".
            while (magnitude >= 1000 && unit < Units.Length - 1)
            {
                magnitude /= 1000;
                unit++;
            }

            // The sign is put back after truncation: -1,234,567 gives 1.23 and then "-1.23M".
            var shown = Math.Truncate(magnitude * 100) / 100 * Math.Sign(value);
            return shown.ToString(unit == 0 ? "0" : "0.##", CultureInfo.InvariantCulture) + Units[unit];
        }
    }
}
