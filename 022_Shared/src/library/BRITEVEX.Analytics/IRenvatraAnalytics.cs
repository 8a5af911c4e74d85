/*
 * Logs event stream events, with a forced variant, and creates an event builder from an existing
 * event.
 */
using EventStreaming;
using Evtero.Ext;
using BRITEVEX.Analytics.EventStreaming;

namespace BRITEVEX.Analytics
{
    public interface IRenvatraAnalytics
    {
        void LogEvent(EventStreamEvent @event);
        void LogEventForce(EventStreamEvent @event);
        EventStreamEventBuilder CreateEventBuilder(EventStreamEvent e);
    }
}
