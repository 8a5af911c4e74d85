/*
 * Extension methods on IEvent that forward to the static helpers of SimpleEventWithId, so events
 * can be tested by id, read as typed data and cast in fluent style.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.SlotEventDispatcher
{
    public static class SimpleEventExtensions
    {
        public static bool IsSimpleEvent(this IEvent e, string eventId)
        {
            return SimpleEventWithId.IsSimpleEvent(e, eventId);
        }

        public static bool IsMatch(this IEvent e, SimpleEventWithId pattern)
        {
            // A null pattern returns false before the id check runs.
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

        public static T TryCast<T>(this IEvent e) where T : class, IEvent
        {
            // Uses the as operator, so an event of another type yields null instead of throwing.
            return e as T;
        }
    }
}
