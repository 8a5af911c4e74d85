using Core.Controllers.Infra.Events;

namespace BRITEVEX.SlotEventDispatcher
{
    /// <summary>
    ///   <para>Extension form of <see cref="SimpleEventWithId"/>'s checks: e.IsSimpleEvent("Id").</para>
    /// </summary>
    public static class SimpleEventExtensions
    {
        public static bool IsSimpleEvent(this IEvent e, string eventId)
        {
            return SimpleEventWithId.IsSimpleEvent(e, eventId);
        }

        /// <summary>Whether the event is a simple event with the pattern's id (FreeSpinModeBetSelectionComponent).</summary>
        public static bool IsMatch(this IEvent e, SimpleEventWithId pattern)
        {
            return pattern != null && SimpleEventWithId.IsSimpleEvent(e, pattern.Id);
        }

        public static bool TryGetSimpleEventData<T>(this IEvent e, string eventId, out T eventData) where T : IEventData
        {
            return SimpleEventWithId.TryGetSimpleEventData(e, eventId, out eventData);
        }

        public static T GetData<T>(this IEvent e) where T : IEventData
        {
            return SimpleEventWithId.GetData<T>(e);
        }

        /// <summary>The event as <typeparamref name="T"/>, or null when it is another kind (FeatureBetComponent reads a
        /// simple event's data so).</summary>
        public static T TryCast<T>(this IEvent e) where T : class, IEvent
        {
            return e as T;
        }
    }
}
