/*
 * Seconds per minute, hour and day; the day value is 24 × 3600 = 86400.
 */
namespace SYDENOR.Common.Utils
{

    public static class TimeConstants
    {
        public const int SecondsPerMinute = 60;
        public const int SecondsPerHour = 3600;
        public const int SecondsPerDay = 24*SecondsPerHour;
    }
}
