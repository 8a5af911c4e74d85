/*
 * Extension readers over a dynamic config that turn keyed string values into nullable structs and
 * time spans. They differ in how they report a missing or unparsable value: a fallback span, null,
 * or a false return.
 */
using System;
using System.Globalization;

namespace BRITEVEX.DynamicConfigConstants
{
    public static class DynamicConfigExtensions
    {
        public static T? TryGet<T>(this DynamicConfig.IDynamicConfig dynamicConfig, string keyPath) where T: struct
        {
            return dynamicConfig.TryGet(keyPath, out T value) ? value : (T?)null;
        }

        /// <summary>
        /// The default format reads "dd:hh:mm", so "01:02:30" gives 1 day, 2 hours and 30 minutes;
        /// parsing uses the invariant culture.
        /// </summary>
        public static TimeSpan GetTimeSpan(this DynamicConfig.IDynamicConfig dynamicConfig, string keyPath, string format = "dd\\:hh\\:mm")
        {
            try
            {
                return TimeSpan
                    .ParseExact(
                        dynamicConfig.Get<string>(keyPath),
                        format,
                        CultureInfo.InvariantCulture);
            }
            catch
            {
                // Any exception from reading or parsing is swallowed and replaced by a span whose
                // tick count equals the current UTC time's.
                return new TimeSpan(DateTime.UtcNow.Ticks);
            }
        }

        public static TimeSpan? TryGetTimeSpan(this DynamicConfig.IDynamicConfig dynamicConfig, string keyPath, string format = "dd\\:hh\\:mm")
        {
            // Yields null both when the key is absent and when the text doesn't match the format.
            if (dynamicConfig.TryGet(keyPath, out string timeSpanString)
                && TimeSpan.TryParseExact (timeSpanString, format, CultureInfo.InvariantCulture, out var timeSpan))
                    return timeSpan;
            
            return null;
        }

        /// <summary>
        /// Returns false only when the key is absent; a present value that doesn't match the format
        /// makes ParseExact throw FormatException instead of returning false.
        /// </summary>
        public static bool TryGetTimeSpan(this DynamicConfig.IDynamicConfig dynamicConfig, string keyPath, string format, out TimeSpan timeSpan)
        {
            if (dynamicConfig.TryGet(keyPath, out string timeSpanString))
            {
                timeSpan = TimeSpan.ParseExact(timeSpanString, format, CultureInfo.InvariantCulture);
                return true;
            }

            timeSpan = default;
            return false;
        }
    }
}
