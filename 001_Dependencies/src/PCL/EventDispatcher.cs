/*
 * Batches events and sends them through an IEventSender. Raw events first wait in a collection
 * queue via Collect; each SendEvent drains that queue, resolves each event through EventsConfig,
 * keeps those that pass the caller's condition and get a model from the formatter, adds the model
 * of the event being sent, and appends all of them to the outgoing queue. The outgoing queue is
 * flushed when it reaches DispatchSize (if positive) or on each tick of a timer that runs while
 * DispatchPeriod is positive. EventsConfig and the EventInfo extensions combine per-event, group,
 * subgroup and base settings into percents and field lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EventStreaming.Utils;

using Timer = EventStreaming.Utils.Timer;

namespace EventStreaming
{
    /// <summary>
    /// Lookup tables: events keyed by event type, Groups keyed by EventInfo.Group and SubGroups
    /// keyed by EventInfo.SubGroup.
    /// </summary>
    public class EventsConfig
    {
        public readonly IDictionary<string, string> BaseInfo;
        public readonly IDictionary<string, EventInfo> Events;
        public readonly IDictionary<string, Group> Groups;
        public readonly IDictionary<string, Group> SubGroups;
        public readonly string ServiceUrl;

        public EventsConfig(IDictionary<string, string> baseInfo,
            IDictionary<string, EventInfo> events,
            IDictionary<string, Group> groups,
            IDictionary<string, Group> subGroups,
            string serviceUrl)
        {
            BaseInfo = baseInfo;
            Events = events;
            Groups = groups;
            SubGroups = subGroups;
            ServiceUrl = serviceUrl;
        }

        /// <summary>
        /// Returns null for an unknown event type; when the event carries its own Percent, returns
        /// a copy with that percent so the stored entry is left unchanged.
        /// </summary>
        public EventInfo Get(ESEventBase eb)
        {
            EventInfo e;
            Events.TryGetValue(eb.event_type, out e);
            if (e != null && eb.Percent.HasValue)
            {
                // The copy shares the same Fields dictionary reference as the configured entry.
                e = new EventInfo(e.EventType, e.Group, e.SubGroup) { Percent = eb.Percent.Value, Fields = e.Fields };
            }
            return e;
        }
    }

    public class Group
    {
        public readonly IDictionary<string, string> Fields;
        public readonly int Percent;

        public Group(IDictionary<string, string> fields, int percent)
        {
            Fields = fields;
            Percent = percent;
        }
    }

    public class EventDispatcher : IDisposable
    {
        /// <summary>
        /// Formatted models waiting for dispatch; always accessed under a lock on itself.
        /// </summary>
        private readonly Queue<EventModel> _events = new Queue<EventModel>();
        /// <summary>
        /// Raw events from Collect, held until the next SendEvent formats them; locked on itself.
        /// </summary>
        private readonly Queue<ESEventBase> _eventsCollection = new Queue<ESEventBase>();
        private Timer _timer;
        private TimeSpan _dispatchPeriod;
        private int _dispatchSize;

        internal readonly EventModelFormatter ModelFormatter;
        internal readonly IEventSender EventSender;

        public EventDispatcher(IEventSender eventSender, EventModelFormatter modelFormatter)
        {
            EventSender = eventSender;
            ModelFormatter = modelFormatter;
        }

        public EventDispatcher(IEventSender eventSender)
            : this(eventSender, new EventModelFormatter())
        {
        }

        /// <summary>
        /// Acts only on a change. Any existing timer is disposed first; a positive period flushes
        /// the queue at once and starts a timer with the period as both due time and interval,
        /// while zero or negative leaves no timer, so only the size threshold triggers dispatch.
        /// </summary>
        internal TimeSpan DispatchPeriod
        {
            get
            {
                return _dispatchPeriod;
            }
            set
            {
                if (_dispatchPeriod != value)
                {
                    _dispatchPeriod = value;
                    if (_timer != null)
                    {
                        _timer.Dispose();
                        _timer = null;
                    }

                    if (_dispatchPeriod > TimeSpan.Zero)
                    {
                        Dispatch();
                        _timer = new Timer(OnTimerTick, null, _dispatchPeriod, _dispatchPeriod);
                    }
                }
            }
        }

        /// <summary>
        /// On a change, flushes at once if the queue already holds at least the new size, e.g. 5
        /// queued and size set to 3 dispatches immediately. Zero or negative disables
        /// size-triggered dispatch.
        /// </summary>
        internal int DispatchSize
        {
            get
            {
                return _dispatchSize;
            }
            set
            {
                if (_dispatchSize != value)
                {
                    _dispatchSize = value;
                    int size;
                    lock (_events)
                        size = _events.Count;
                    if (size >= _dispatchSize && _dispatchSize > 0)
                        Dispatch();
                }
            }
        }

        /// <summary>
        /// Collected events are resolved through cfg.Get and filtered by cond, which may receive
        /// null for an unknown type; the event e itself skips cond and uses the eventInfo the
        /// caller passed. Collected models are queued ahead of e's model.
        /// </summary>
        internal void SendEvent(ESEventBase e, EventInfo eventInfo, EventsConfig cfg, Func<EventInfo, bool> cond)
        {
            Queue<ESEventBase> eventsToSend;
            // Snapshot and clear under the lock, so events collected while formatting runs go into
            // the next batch.
            lock (_eventsCollection)
            {
                eventsToSend = new Queue<ESEventBase>(_eventsCollection);
                _eventsCollection.Clear();
            }
            var events = eventsToSend.Select
                (
                    t =>
                    {
                        var info = cfg.Get(t);
                        return cond(info)
                            ? ModelFormatter.GetEventModel(t, info, cfg)
                            : null;
                    }
                )
                .Where(m => m != null)
                .ToList();

            var item = ModelFormatter.GetEventModel(e, eventInfo, cfg);
            if (item != null)
                events.Add(item);

            int size;
            lock (_events)
            {
                foreach (var eventModel in events)
                    _events.Enqueue(eventModel);
                size = _events.Count;
            }
            // Compares against the count captured inside the lock.
            if (size >= DispatchSize && DispatchSize > 0)
                Dispatch();
        }

        /// <summary>
        /// No formatting happens here; the event only reaches the outgoing queue on the next
        /// SendEvent.
        /// </summary>
        internal void Collect(ESEventBase e)
        {
            lock (_eventsCollection)
                _eventsCollection.Enqueue(e);
        }

        /// <summary>
        /// Callers such as the property setters and the timer tick do not wait for the send to
        /// finish.
        /// </summary>
        private async void Dispatch() // список событий за последний период
        {
            await DispathcAsync();
        }

        /// <summary>
        /// The queue is swapped out under the lock so new events can queue up during the send; an
        /// empty snapshot is still passed on.
        /// </summary>
        private async Task DispathcAsync()
        {
            Queue<EventModel> eventsToSend;
            lock (_events)
            {
                eventsToSend = new Queue<EventModel>(_events);
                _events.Clear();
            }

            await SendEvents(eventsToSend);
        }

        /// <summary>
        /// Nothing is sent when EventSender is null; any exception from the sender hands the batch
        /// to OnSendFailed.
        /// </summary>
        private async Task SendEvents(Queue<EventModel> events)
        {
            try
            {
                if (EventSender != null)
                    await EventSender.SendEvents(events);
            }
            catch 
            {
                OnSendFailed(events);
            }
        }

        private void OnSendFailed(Queue<EventModel> events) 
        {
        }

        private void OnTimerTick(object state) // отправка по таймеру накопленных событий
        {
            Dispatch();
        }

        /// <summary>
        /// Stops the timer only; events still queued are not flushed here.
        /// </summary>
        public void Dispose()
        {
            if (_timer != null)
                _timer.Dispose();
        }
    }

    /// <summary>
    /// Equality and hash code use EventType alone, so entries differing only in percent, group or
    /// fields compare equal.
    /// </summary>
    public class EventInfo
    {
        public int Percent;
        public readonly string EventType;
        public readonly string Group;
        public readonly string SubGroup;
        public IDictionary<string, string> Fields;

        public EventInfo(string eventType, string group, string subGroup)
        {
            EventType = eventType;
            this.Group = group;
            this.SubGroup = subGroup;
        }

        protected bool Equals(EventInfo other)
        {
            return string.Equals(EventType, other.EventType);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((EventInfo) obj);
        }

        public override int GetHashCode()
        {
            return (EventType != null ? EventType.GetHashCode() : 0);
        }
    }

    public static class EventInfoExtensions
    {
        /// <summary>
        /// Multiplies the event percent by each matching group percent. Example: Percent 50, group
        /// 10, subgroup 2 gives 50 × 10 = 500, then 500 × 2 = 1000; a missing group leaves the
        /// value unchanged.
        /// </summary>
        public static int GetPercent(this EventInfo @this, EventsConfig cfg)
        {
            var eventPercent = @this.Percent;
            Group subGroup;
            if (cfg.Groups.TryGetValue(@this.Group, out subGroup))
                eventPercent *= subGroup.Percent;
            Group subSubGroup;
            if (cfg.SubGroups.TryGetValue(@this.SubGroup, out subSubGroup))
                eventPercent *= subSubGroup.Percent;
            return eventPercent;
        }

        /// <summary>
        /// Yields event fields, then group, subgroup and base fields; duplicate keys are yielded
        /// once per source, so which value wins depends on the consumer.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetAllFields(this EventInfo @this, EventsConfig cfg)
        {
            // Fields must be set, since enumerating a null dictionary throws.
            foreach (var field in @this.Fields)
                yield return field;
            Group subGroup;
            if (cfg.Groups.TryGetValue(@this.Group, out subGroup))
                foreach (var field in subGroup.Fields)
                    yield return field;
            Group subSubGroup;
            if (cfg.SubGroups.TryGetValue(@this.SubGroup, out subSubGroup))
                foreach (var field in subSubGroup.Fields)
                    yield return field;
            foreach (var field in cfg.BaseInfo)
                yield return field;
        }

        /// <summary>
        /// Reverse order of GetAllFields: base first, event fields last, so a consumer where later
        /// keys overwrite earlier ones lets event fields win.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetAllFieldsInverted(this EventInfo @this, EventsConfig cfg)
        {
            foreach (var field in cfg.BaseInfo)
                yield return field;
            Group subSubGroup;
            if (cfg.SubGroups.TryGetValue(@this.SubGroup, out subSubGroup))
                foreach (var field in subSubGroup.Fields)
                    yield return field;
            Group subGroup;
            if (cfg.Groups.TryGetValue(@this.Group, out subGroup))
                foreach (var field in subGroup.Fields)
                    yield return field;
            foreach (var field in @this.Fields)
                yield return field;
        }
    }

    /// <summary>
    /// Flat key/value payload produced by the formatter and handed to the sender in batches.
    /// </summary>
    public class EventModel
    {
        public readonly Dictionary<string, string> Data;

        public EventModel(Dictionary<string, string> data)
        {
            Data = data;
        }
    }
}
