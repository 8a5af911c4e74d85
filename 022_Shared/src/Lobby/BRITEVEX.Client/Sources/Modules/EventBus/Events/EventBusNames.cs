using BRITEVEX.EventBusExtensions.Topics;

namespace BRITEVEX.EventBusExtensions.Events
{
    /// <summary>
    /// Another version's one class of event bus names (TopPanelAdapter's): the event names of EventBusEvents, with the
    /// slot's start/stop topic and the few names that version gives otherwise.
    /// </summary>
    public class EventBusNames : EventBusEvents
    {
        public const string StartStopSlot = EventBusTopics.StartStopSlot;

        // EventBusEvents' TopPanelSubscriptionsReady
        public const string SubscriptionsTopPanelReady = TopPanelSubscriptionsReady;

        // published on "SM.Jackpots" once the machine plays a jackpot, as TopPanelBoostMeTooltipsController hears it
        public const string JackpotEnabled = "JackpotEnabled";
    }
}
