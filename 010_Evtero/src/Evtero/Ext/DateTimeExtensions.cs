/*
 * Converts between Unix-epoch milliseconds and DateTime. ToDateTime results are UTC-kind.
 * Local-kind inputs are converted to UTC before the epoch is subtracted, and unspecified-kind
 * inputs are treated as UTC.
 */
using System;

namespace Evtero.Ext
{
    public static class DateTimeExtensions
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime ToDateTime(this long unixTimeMilliseconds)
        {
            return UnixEpoch.AddMilliseconds(unixTimeMilliseconds);
        }

        public static DateTime ToDateTime(this double unixTimeMilliseconds)
        {
            return UnixEpoch.AddMilliseconds(unixTimeMilliseconds);
        }

        public static long ToUnixTime(this DateTime dateTime)
        {
            // Integer division truncates toward zero, so 1999 ms gives 1 second and -1500 ms gives
            // -1.
            return dateTime.ToUnixTimeTotalMilliseconds() / 1000;
        }

        public static long ToUnixTimeTotalMilliseconds(this DateTime dateTime)
        {
            var utc = dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime;
            return (long)(utc - UnixEpoch).TotalMilliseconds;
        }
    }
}
