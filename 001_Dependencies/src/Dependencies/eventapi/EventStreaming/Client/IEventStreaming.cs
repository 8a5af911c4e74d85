/*
 * Surface of the event streaming client: configuration, dispatch tuning, variables used in event
 * fields, and sending events with optional forcing.
 */
using System;

namespace EventStreaming
{
    public interface IEventStreaming
    {
        long Seed { get; set; }
        TimeSpan DispatchPeriod { get; set; }
        int DispatchSize { get; set; }
        EventsConfig Config { get; }

        void Configure(EventsConfig conf);
        void SetVariable(string key, string value);
        void SetVariable(string key, Func<string> valueGetter);
        void ClearVariable(string key);
        void SendEvent(ESEventBase e);
        void SendEvent(ESEventBase e, bool force);
    }
}
