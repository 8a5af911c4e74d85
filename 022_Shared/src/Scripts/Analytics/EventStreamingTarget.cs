/*
 * Log target that turns each log entry into an event-streaming error event. Entries written before
 * an IEventStreaming is provided are held in _errors. They are sent and the buffer cleared when
 * ProvideEventStreaming is called; after that, entries are sent at once.
 */
using System;

using SYDENOR.Common.Utils;

using XLog;
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Analytics
{
    public class EventStreamingTarget : Target
    {
        private IEventStreaming _analytics;
        private readonly Core.Utils.ConcurrentLinkedList<EventStreamEvent> _errors = new Core.Utils.ConcurrentLinkedList<EventStreamEvent>();
        
        public EventStreamingTarget()
            : base(null)
        { }

        public void ProvideEventStreaming(IEventStreaming analytics)
        {
            _analytics = analytics;
            // Calling ProvideEventStreaming again replaces the streamer. Later entries go to the
            // new one, and the buffer is normally empty by then.
            foreach (var error in _errors)
            {
                _analytics.SendEvent(error);
            }
            _errors.Clear();
        }

        public override void Write(Entry entry, XLog.Formatters.IFormatter formatter)
        {
            // Entries without an exception get an empty stack trace. The level is sent as the
            // numeric value of the mapped EventStreamingLogLevel, written as text.
            var stackTrace = entry.Exception != null ? ExceptionUtil.CleanStackTrace(entry.Exception.ToString()) : string.Empty;
            var e = ES.ErrorEvent(entry.Message.Escape(), stackTrace, entry.Tag, ((int)GetLevel(entry.Level)).ToStringFast());
            if (_analytics != null)
            {
                _analytics.SendEvent(e);
            }
            else
            {
                _errors.Add(e);
            }
        }

        /// <summary>
        /// Raw string writes are ignored; only entries are forwarded.
        /// </summary>
        public override void Write(string content)
        { }

        private EventStreamingLogLevel GetLevel(LogLevel level)
        {
            // Fatal maps to Emergency. Any level other than the five listed falls back to Debug.
            switch (level)
            {
                case LogLevel.Debug:
                    return EventStreamingLogLevel.Debug;
                case LogLevel.Info:
                    return EventStreamingLogLevel.Information;
                case LogLevel.Warn:
                    return EventStreamingLogLevel.Warning;
                case LogLevel.Error:
                    return EventStreamingLogLevel.Error;
                case LogLevel.Fatal:
                    return EventStreamingLogLevel.Emergency;
                default:
                    return EventStreamingLogLevel.Debug;
            }
        }
    }
}
