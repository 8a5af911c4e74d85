/*
 * Extends the inherited event names with three more. One reuses a topic constant, one aliases an
 * inherited name and one is a literal.
 */
using BRITEVEX.EventBusExtensions.Topics;

namespace BRITEVEX.EventBusExtensions.Events
{
    public class EventBusNames : EventBusEvents
    {
        public const string StartStopSlot = EventBusTopics.StartStopSlot;

        public const string SubscriptionsTopPanelReady = TopPanelSubscriptionsReady;

        public const string JackpotEnabled = "JackpotEnabled";
    }
}
