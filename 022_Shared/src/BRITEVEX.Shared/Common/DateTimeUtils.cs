/*
 * Converts Unix time in seconds, fractional allowed, to a DateTime of UTC kind counted from the
 * epoch. Negative input gives times before the epoch.
 */
using System;

namespace BRITEVEX.Shared.Common
{
    public static class DateTimeUtils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime ConvertUnixToDateTime(double unixSeconds)
        {
            return UnixEpoch.AddSeconds(unixSeconds);
        }
    }
}
