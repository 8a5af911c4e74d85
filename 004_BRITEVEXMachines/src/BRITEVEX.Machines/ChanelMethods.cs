namespace BRITEVEX.Machines
{
    /// <summary>The machines' event bus methods on EventBusConstants' channels.</summary>
    public static class ChanelMethods
    {
        // A spin request starts (SlotActivitiesNotificationComponent, as the state machine enters MakeRequest).
        public const string SlotActivitiesStarted = "SlotActivitiesStarted";

        // The slot activities after a spin (a SlotActivityContext).
        public const string UpdateSlotActivitiesEvent = "SlotActivitiesUpdated";
    }
}
