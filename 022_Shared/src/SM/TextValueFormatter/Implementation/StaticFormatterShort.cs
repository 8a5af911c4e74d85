/*
 * Formats numbers with a .NET format string or, when the format is "$F" followed by a digit count,
 * as a shortened value with a K/M/B/T suffix. The one-argument GetFormat uses the format given to
 * the constructor, while the two-argument call accepts any format.
 */
using System;
using System.Globalization;

namespace SM.TextValueFormatter.Implementation
{
    public class StaticFormatterShort
    {
        private const string ShortFormatPrefix = "$F";
        private static readonly string[] Units = { "", "K", "M", "B", "T" };

        private readonly string _format;

        public StaticFormatterShort(string format)
        {
            _format = format;
        }

        public string GetFormat(double value)
        {
            return GetFormat(value, _format);
        }

        public string GetFormat(double value, string format)
        {
            int digits;
            // NumberStyles.None accepts plain digits only, so "$F3" shortens the value, while "$F"
            // or "$F-1" falls through to ordinary formatting.
            if (format != null && format.StartsWith(ShortFormatPrefix, StringComparison.Ordinal)
                && int.TryParse(format.Substring(ShortFormatPrefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out digits))
            {
                return Shorten(value, Math.Max(digits, 1));
            }

            // A null or empty format gives comma-grouped whole numbers.
            return value.ToString(string.IsNullOrEmpty(format) ? "#,0" : format, CultureInfo.InvariantCulture);
        }

        private static string Shorten(double value, int digits)
        {
            var limit = Math.Pow(10, digits);
            var magnitude = Math.Abs(value);
            var unit = 0;
            // Divides by 1000 until the integer part is below 10^digits. With 3 digits, 12345
            // becomes 12.345K and is shown as "12.34K", while 999 stays "999".
            while (Math.Truncate(magnitude) >= limit && unit < Units.Length - 1)
            {
                magnitude /= 1000;
                unit++;
            }

            if (unit == 0)
                return (Math.Truncate(magnitude) * Math.Sign(value)).ToString("#,0", CultureInfo.InvariantCulture);

            var shown = Math.Truncate(magnitude * 100) / 100 * Math.Sign(value);
            return shown.ToString("0.##", CultureInfo.InvariantCulture) + Units[unit];
        }
    }
}
