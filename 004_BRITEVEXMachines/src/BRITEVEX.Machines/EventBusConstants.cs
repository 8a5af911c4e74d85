/*
 * Holds the event bus channel id used for slot activities.
 */
namespace BRITEVEX.Machines
{
    public static class EventBusConstants
    {
        public const string SlotActivitiesChannelId = "BRITEVEX.Machines:SlotActivities";
    }
}
