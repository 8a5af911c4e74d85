/*
 * Base for streamed events; msg_short repeats the event type that each subclass passes, for
 * example "ERROR".
 */
using EventStreaming;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Service
{
    public abstract class EventBase : ESEventBase
    {
        public readonly string msg_short;

        protected EventBase(string eventType) : base(eventType)
        {
            msg_short = eventType;
        }
    }
}
