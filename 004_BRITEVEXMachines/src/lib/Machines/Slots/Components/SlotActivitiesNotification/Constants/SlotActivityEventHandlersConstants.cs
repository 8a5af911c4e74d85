/*
 * String keys for the four "activity ended" events; the notification component uses these same
 * literal values to pair each event comparer with its matching DTO update.
 */
namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Constants
{
    public class SlotActivityEventHandlersConstants
    {
        public const string OnFreespinsEndedEventTypeId = "OnFreespinsEndedEventType";
        public const string OnRespinsEndedEventTypeId = "OnRespinsEndedEventType";
        public const string OnBonusEndedEventTypeId = "OnBonusEndedEventType";
        public const string OnMinigameEndedEventTypeId = "OnMinigameEndedEventType";
    }
}
