/*
 * Builds event stream events for the login screen's start, success and decline, each taking a
 * source string.
 */
using EventStreaming;

namespace BRITEVEX.Analytics.EventStreaming
{
    public interface IEventStreamSocialEventsProvider
    {
        EventStreamEvent CreateLoginScreenProcessStartedEvent(string source);
        EventStreamEvent CreateLoginScreenSuccessEvent(string source);
        EventStreamEvent CreateLoginScreenDeclineEvent(string source);
    }
}
