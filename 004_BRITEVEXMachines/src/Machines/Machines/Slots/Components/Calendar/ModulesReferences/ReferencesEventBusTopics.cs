/*
 * Topic name on which CalendarComponent publishes in-game store initialization.
 */
namespace BRITEVEX.Machines.Slots.Components.Calendar.ModulesReferences
{
    public class ReferencesEventBusTopics
    {
        public const string InGameStoreTopic = "SM.InGameStoreTopic";
    }
}
