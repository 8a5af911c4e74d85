/*
 * Turns a duration into a single coarse unit: days, else whole hours, else minutes rounded up. The
 * millisecond and second entry points differ only in when days take over. Text comes from the
 * static Resolvers when it is set, and otherwise from English "n unit(s)" strings. Resolvers is
 * static state shared by every caller.
 */
using System;

namespace SYDENOR.Common.Time
{
    public static class TimeDurationFormatter
    {
        public static ITimeDurationFormatterResolvers Resolvers { get; set; }

        public static string FormatDurationFromMilliseconds(long milliseconds)
        {
            return Format(TimeSpan.FromMilliseconds(milliseconds), false);
        }

        public static string FormatDurationFromMillisecondsWithOneDay(long milliseconds)
        {
            return Format(TimeSpan.FromMilliseconds(milliseconds), true);
        }

        public static string FormatDurationFromSeconds(long seconds)
        {
            return Format(TimeSpan.FromSeconds(seconds), false);
        }

        public static string FormatDurationFromSecondsWithOneDay(long seconds)
        {
            return Format(TimeSpan.FromSeconds(seconds), true);
        }

        private static string Format(TimeSpan duration, bool withOneDay)
        {
            // Negative durations count as zero and so end up as "1 minute".
            if (duration < TimeSpan.Zero)
            {
                duration = TimeSpan.Zero;
            }

            var days = (int)duration.TotalDays;
            // With the one-day flag, 36 hours gives "1 day". Without it, days start at 48 hours,
            // so 36 hours gives "36 hours".
            var fromDays = withOneDay ? 1 : 2;
            if (days >= fromDays)
            {
                return ResolveDays(days);
            }

            // Hours are truncated, so 119 minutes gives "1 hour".
            var hours = (int)duration.TotalHours;
            if (hours >= 1)
            {
                return ResolveHours(hours);
            }

            // Minutes round up with a floor of one: 0 gives "1 minute" and 61 seconds gives "2
            // minutes".
            return ResolveMinutes(Math.Max(1, (int)Math.Ceiling(duration.TotalMinutes)));
        }

        private static string ResolveDays(int days)
        {
            return Resolvers != null ? Resolvers.ResolveDays(days) : Plural(days, "day", "days");
        }

        private static string ResolveHours(int hours)
        {
            return Resolvers != null ? Resolvers.ResolveHours(hours) : Plural(hours, "hour", "hours");
        }

        private static string ResolveMinutes(int minutes)
        {
            return Resolvers != null ? Resolvers.ResolveMinutes(minutes) : Plural(minutes, "minute", "minutes");
        }

        private static string Plural(int amount, string singular, string plural)
        {
            return string.Format("{0} {1}", amount, amount == 1 ? singular : plural);
        }
    }
}
