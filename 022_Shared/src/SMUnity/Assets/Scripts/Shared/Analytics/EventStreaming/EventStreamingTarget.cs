/*
 * Log target that turns every log entry into an ErrorEvent. Entries written before
 * ProvideEventStreaming is called are held in a list. They are then sent in their original order
 * and the list is emptied, so nothing is resent if it is called again.
 */
using System.Collections.Generic;
using EventStreaming;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Service;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using XLog;

namespace BRITEVEX.Shared.Analytics
{
    public class EventStreamingTarget : Target
    {
        private IEventStreaming _analytics;
        private readonly List<EventBase> _errors = new List<EventBase>();

        public EventStreamingTarget() : base(null)
        {
        }

        public void ProvideEventStreaming(IEventStreaming analytics)
        {
            _analytics = analytics;

            foreach (var error in _errors)
            {
                _analytics.SendEvent(error);
            }
            
            _errors.Clear();
        }

        public override void Write(Entry entry, IFormatter formatter)
        {
            // Entries without an exception send an empty stack rather than null.
            var stack = entry.Exception != null ? entry.Exception.ToString() : string.Empty;
            // The level goes out as the mapped enum's numeric value.
            var error = new ErrorEvent(LogFormatter.Escape(entry.Message), stack, entry.Tag, (int) GetLevel(entry.Level));
            if (_analytics != null)
            {
                _analytics.SendEvent(error);
            }
            else
            {
                _errors.Add(error);
            }
        }

        /// <summary>
        /// Plain string content is ignored; only structured entries become events.
        /// </summary>
        public override void Write(string content)
        {
            
        }

        private EventStreaminLogLevel GetLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.DEBUG:
                    return EventStreaminLogLevel.Debug;
                case LogLevel.INFO:
                    return EventStreaminLogLevel.Info;
                case LogLevel.WARN:
                    return EventStreaminLogLevel.Warning;
                case LogLevel.ERROR:
                    return EventStreaminLogLevel.Error;
                case LogLevel.FATAL:
                    return EventStreaminLogLevel.Emergency;
            }

            // Any level not matched above is reported as Debug.
            return EventStreaminLogLevel.Debug;
        }
    }
}
