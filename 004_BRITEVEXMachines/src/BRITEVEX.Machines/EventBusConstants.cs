namespace BRITEVEX.Machines
{
    /// <summary>The machines' event bus channels.</summary>
    public static class EventBusConstants
    {
        // The channel the slot activities are published on (SlotActivitiesNotificationComponent).
        public const string SlotActivitiesChannelId = "BRITEVEX.Machines:SlotActivities";
    }
}
