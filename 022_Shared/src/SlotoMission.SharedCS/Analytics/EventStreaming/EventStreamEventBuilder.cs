/*
 * Adds funnel and timer fields to an existing event with chained calls, then writes them into the
 * event or hands it to analytics. Funnel ids and stopwatches live in shared FunnelContext and
 * TimerContext objects keyed by tag. One builder can therefore read state that another builder
 * started.
 */
using EventStreaming;
using System.Collections.Generic;

namespace BRITEVEX.Analytics.EventStreaming
{
    public class EventStreamEventBuilder
    {
        public delegate EventStreamEventBuilder Factory(EventStreamEvent target);

        private readonly FunnelContext _funnelContext;
        private readonly TimerContext _timerContext;
        private readonly EventStreamEvent _target;
        private readonly RenvatraAnalytics _analytics;
        private readonly List<KeyValuePair<string, string>> _customFields;

        public EventStreamEventBuilder(FunnelContext funnelContext, TimerContext timerContext, EventStreamEvent target, RenvatraAnalytics analitycs)
        {
            _funnelContext = funnelContext;
            _timerContext = timerContext;
            _target = target;
            _analytics = analitycs;
            _customFields = new List<KeyValuePair<string, string>>();
        }

        public EventStreamEventBuilder StartFunnel(string tag)
        {
            _funnelContext.StartFunnel(tag);
            // Generating first means the field added here carries the new funnel id, not the
            // previous one.
            return ApplyFunnel(tag);
        }

        public EventStreamEventBuilder ApplyFunnel(string tag)
        {
            _customFields.Add(_funnelContext.ApplyFunnel(tag));
            return this;
        }

        public EventStreamEventBuilder StartTimer(string tag)
        {
            _timerContext.StartTimer(tag);
            // Starting a timer adds no field; only ApplyTimer records elapsed time.
            return this;
        }

        public EventStreamEventBuilder ApplyTimer(string tag)
        {
            _customFields.Add(_timerContext.ApplyTimer(tag));
            return this;
        }

        /// <summary>
        /// Collected fields are appended after any the event already has. For 2 existing fields and
        /// 3 collected, the array grows to 5 and positions 2 to 4 are filled. The target is changed
        /// in place, and each call appends the collected fields again.
        /// </summary>
        public EventStreamEvent Build()
        {
            int offset = 0;
            if (_target.CustomFields == null)
            {
                _target.CustomFields = new KeyValuePair<string, string>[_customFields.Count];
            }
            else
            {
                offset = _target.CustomFields.Length;
                System.Array.Resize(ref _target.CustomFields, _target.CustomFields.Length + _customFields.Count);
            }
            for (int i = 0; i < _customFields.Count; i++)
            {
                _target.CustomFields[offset + i] = _customFields[i];
            }
            return _target;
        }

        public void BuildAndSend()
        {
            Build();
            _analytics.LogEvent(_target);
        }
    }
}
