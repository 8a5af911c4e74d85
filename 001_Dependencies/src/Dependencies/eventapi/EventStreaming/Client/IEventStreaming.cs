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

        /// <summary>
        /// The range a user's seed is drawn in: an event group with percent p is sent when Seed % MaxPercent <= p
        /// (ConfigEventStreaming draws the seed in it).
        /// </summary>
        int MaxPercent => EventStreamingService.MaxPercent;

        /// <summary>
        /// Takes the events config with how many events go in a dispatch and how often dispatches go.
        /// </summary>
        void Configure(EventsConfig conf, int dispatchSize, TimeSpan dispatchPeriod)
        {
            DispatchSize = dispatchSize;
            DispatchPeriod = dispatchPeriod;
            Configure(conf);
        }
        void SetVariable(string key, string value);
        void SetVariable(string key, Func<string> valueGetter);
        void ClearVariable(string key);
        void SendEvent(ESEventBase e);
        void SendEvent(ESEventBase e, bool force);
    }
}
