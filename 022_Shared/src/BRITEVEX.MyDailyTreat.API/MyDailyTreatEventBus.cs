/*
 * Defines string constants: one event bus topic name and one event name.
 */
namespace BRITEVEX.MyDailyTreat.API
{
    public class MyDailyTreatEventBus
    {
        public const string Topic = "BRITEVEX.MyDailyTreat";
        public const string WaitUntilCalendarShown = "WaitUntilCalendarShown";
    }
}
