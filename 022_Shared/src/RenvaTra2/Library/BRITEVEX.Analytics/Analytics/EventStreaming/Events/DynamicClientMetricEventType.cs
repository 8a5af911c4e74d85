/*
 * Client metric kinds: timer, counter, accumulator; TIMER is the default (0).
 */
namespace BRITEVEX.Analytics.EventStreaming.Events
{
    public enum DynamicClientMetricEventType
    {
        TIMER,
        COUNTER,
        ACCUMULATOR
    }
}
