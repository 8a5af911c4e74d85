/*
 * Formats a time value with TimeFormatter.FormatTimeToEndFullHours using an hours:minutes:seconds
 * pattern.
 */
using SYDENOR.Common.Utils;

namespace BRITEVEX.Viper.Extensions.Timer.Presenter
{
    public class EndFullHoursTimerFormatter : ITimeFormatter
    {
        public string FormatTime(long timeValue)
        {
            return TimeFormatter.FormatTimeToEndFullHours(timeValue, @"hh\:mm\:ss");
        }
    }
}
