using System;

namespace Evtero.Ext
{
    /// <summary>
    /// Unix time in milliseconds (as the servers send it) to and from UTC <see cref="DateTime"/>.
    /// </summary>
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

        // whole seconds, as the event stream's timestamps and the user info's *_ts fields read them
        public static long ToUnixTime(this DateTime dateTime)
        {
            return dateTime.ToUnixTimeTotalMilliseconds() / 1000;
        }

        public static long ToUnixTimeTotalMilliseconds(this DateTime dateTime)
        {
            var utc = dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime;
            return (long)(utc - UnixEpoch).TotalMilliseconds;
        }
    }
}
