/*
 * Integer time conversion factors; SecondsPerHour is 60 × 60 = 3600, and SecondsPerDay is 24 ×
 * 3600 = 86400.
 */
namespace SYDENOR.Common.Utils
{
    public static class TimeConstants
    {
        public const int MillisecondsInSecond = 1000;
        public const int SecondsPerMinute = 60;
        public const int SecondsPerHour = 3600;
        public const int SecondsPerDay = 86400;
        public const int HoursPerDay = 24;
    }
}
