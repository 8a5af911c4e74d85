/*
 * Turns day, hour and minute counts into strings, with one method for each unit.
 */
namespace SYDENOR.Common.Time
{
    public interface ITimeDurationFormatterResolvers
    {
        string ResolveDays(int days);
        string ResolveHours(int hours);
        string ResolveMinutes(int minutes);
    }
}
