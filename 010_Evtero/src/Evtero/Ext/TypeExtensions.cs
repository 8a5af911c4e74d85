/*
 * Formats numbers as comma-grouped, shortened or zero-padded strings in invariant culture, and
 * adds small helpers for disposal and type checks. Narrower numeric overloads cast to decimal or
 * double and delegate, so each format rule is written once. The shortened and K forms both measure
 * magnitude through IntegerDigits, which counts the digits of the whole part. The disposal helpers
 * tolerate a null argument and null elements.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Evtero.Ext
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Invariant culture fixes comma grouping and a dot decimal point. "#,0" rounds away
        /// fractions, so 1234567.6 gives "1,234,568", while the fractional form keeps up to two
        /// places, so 1234.5 gives "1,234.5".
        /// </summary>
        private const string CommaSeparated = "#,0";
        private const string CommaSeparatedWithFractional = "#,0.##";
        /// <summary>
        /// The index is the number of divisions by 1000. The last entry caps the scaling, so values
        /// beyond trillions keep gaining integer digits with a "T" suffix.
        /// </summary>
        private static readonly string[] Suffixes = { "", "K", "M", "B", "T" };

        public static string ToCommaSeparatedString(this int value) { return ((decimal)value).ToCommaSeparatedString(); }
        public static string ToCommaSeparatedString(this uint value) { return ((decimal)value).ToCommaSeparatedString(); }
        public static string ToCommaSeparatedString(this long value) { return ((decimal)value).ToCommaSeparatedString(); }
        public static string ToCommaSeparatedString(this ulong value) { return ((decimal)value).ToCommaSeparatedString(); }
        public static string ToCommaSeparatedString(this float value) { return ((double)value).ToCommaSeparatedString(); }
        public static string ToCommaSeparatedString(this double value) { return value.ToString(CommaSeparated, CultureInfo.InvariantCulture); }
        public static string ToCommaSeparatedString(this decimal value) { return value.ToString(CommaSeparated, CultureInfo.InvariantCulture); }

        public static string ToCommaSeparatedStringWithFractional(this int value) { return ((decimal)value).ToCommaSeparatedStringWithFractional(); }
        public static string ToCommaSeparatedStringWithFractional(this long value) { return ((decimal)value).ToCommaSeparatedStringWithFractional(); }
        public static string ToCommaSeparatedStringWithFractional(this float value) { return ((double)value).ToCommaSeparatedStringWithFractional(); }
        public static string ToCommaSeparatedStringWithFractional(this double value) { return value.ToString(CommaSeparatedWithFractional, CultureInfo.InvariantCulture); }
        public static string ToCommaSeparatedStringWithFractional(this decimal value) { return value.ToString(CommaSeparatedWithFractional, CultureInfo.InvariantCulture); }

        public static string ToShortenedString(this long value, int digits = 3, string format = "G")
        {
            return ((decimal)value).ToShortenedString(digits, format);
        }

        public static string ToShortenedString(this int value, int digits = 3, string format = "G") { return ((decimal)value).ToShortenedString(digits, format); }
        /// <summary>
        /// The cast to decimal throws OverflowException for NaN, infinities or magnitudes beyond
        /// decimal's range.
        /// </summary>
        public static string ToShortenedString(this double value, int digits = 3, string format = "G") { return ((decimal)value).ToShortenedString(digits, format); }

        public static string ToShortenedString(this decimal value, int digits = 3, string format = "G")
        {
            var scaled = Math.Abs(value);
            var suffix = 0;
            // Scaling uses the absolute value so the sign does not affect digit counts, and the
            // sign is restored afterwards. Trace: 1234567 with digits 3 becomes 1234.567, then
            // 1.234567, with suffix index 2.
            while (suffix < Suffixes.Length - 1 && IntegerDigits(scaled) > digits)
            {
                scaled /= 1000m;
                suffix++;
            }
            // The remaining significant digits become decimal places, so one integer digit leaves
            // 2 places. Truncation is used, not rounding, so 1.234567 becomes 1.23 and the result
            // is "1.23M". Once the whole part already has digits or more, decimals is 0.
            var decimals = Math.Max(0, digits - IntegerDigits(scaled));
            var factor = (decimal)Math.Pow(10, decimals);
            scaled = Math.Truncate(scaled * factor) / factor;
            if (value < 0)
                scaled = -scaled;
            return scaled.ToString(format, CultureInfo.InvariantCulture) + Suffixes[suffix];
        }

        public static string ToShortcutK(this long value, int digits, string format = CommaSeparated, string kFormat = "#,0K")
        {
            return ((decimal)value).ToShortcutK(digits, format, kFormat);
        }

        public static string ToShortcutK(this int value, int digits, string format = CommaSeparated, string kFormat = "#,0K") { return ((decimal)value).ToShortcutK(digits, format, kFormat); }
        public static string ToShortcutK(this double value, int digits, string format = CommaSeparated, string kFormat = "#,0K") { return ((decimal)value).ToShortcutK(digits, format, kFormat); }

        /// <summary>
        /// A value whose whole part fits in digits keeps the plain format. A longer one is cut to
        /// whole thousands toward zero, so 12345 with digits 4 gives "12K" and -12999 gives "-12K".
        /// </summary>
        public static string ToShortcutK(this decimal value, int digits, string format = CommaSeparated, string kFormat = "#,0K")
        {
            if (IntegerDigits(Math.Abs(value)) <= digits)
                return value.ToString(format, CultureInfo.InvariantCulture);
            return Math.Truncate(value / 1000m).ToString(kFormat, CultureInfo.InvariantCulture);
        }

        public static string ToTwoDigitString(this int value) { return value.ToString("00", CultureInfo.InvariantCulture); }
        public static string ToTwoDigitString(this long value) { return value.ToString("00", CultureInfo.InvariantCulture); }
        /// <summary>
        /// Flooring first makes 9.7 yield "09" instead of the "10" that rounding by the "00" format
        /// would give.
        /// </summary>
        public static string ToTwoDigitString(this double value) { return Math.Floor(value).ToString("00", CultureInfo.InvariantCulture); }

        public static void DisposeIfNotNull(this IDisposable disposable)
        {
            if (disposable != null)
                disposable.Dispose();
        }

        public static void DisposeAll<T>(this IEnumerable<T> disposables) where T : IDisposable
        {
            if (disposables == null)
                return;
            // ToArray takes a snapshot, so disposals that remove items from the source collection
            // don't break enumeration. Afterwards a mutable collection is emptied and a read-only
            // one is left as it is.
            foreach (var disposable in disposables.ToArray())
            {
                if (disposable != null)
                    disposable.Dispose();
            }
            var collection = disposables as ICollection<T>;
            if (collection != null && !collection.IsReadOnly)
                collection.Clear();
        }

        public static bool IsAssignableFrom(this Type type, Type from)
        {
            return type.GetTypeInfo().IsAssignableFrom(from.GetTypeInfo());
        }

        /// <summary>
        /// Counts the digits of the whole part, at least 1, so 0.5 gives 1 and 999.9 gives 3.
        /// Callers pass non-negative values.
        /// </summary>
        private static int IntegerDigits(decimal positive)
        {
            var digits = 1;
            for (var whole = Math.Truncate(positive); whole >= 10m; whole = Math.Truncate(whole / 10m))
                digits++;
            return digits;
        }
    }
}
