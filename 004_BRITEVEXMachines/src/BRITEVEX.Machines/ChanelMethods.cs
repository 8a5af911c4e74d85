/*
 * Holds the two event names for slot activities being started and updated.
 */
namespace BRITEVEX.Machines
{
    public static class ChanelMethods
    {
        public const string SlotActivitiesStarted = "SlotActivitiesStarted";

        public const string UpdateSlotActivitiesEvent = "SlotActivitiesUpdated";
    }
}
