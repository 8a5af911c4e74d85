/*
 * Front end that samples events and hands them to an EventDispatcher. Without a configuration,
 * every event goes to the dispatcher's Collect. With one, the event's EventInfo is looked up, and
 * the event is sent only if its sampling test passes. Variables set here live in the dispatcher's
 * ModelFormatter and are guarded by its Lock, the same lock taken when event models are built.
 */
using System;

namespace EventStreaming
{
    public class EventStreamingService : IEventStreaming
    {
        private const int MaxPercent = 100000000;

        private readonly EventDispatcher _dispatcher;
        private EventsConfig _conf;

        public EventStreamingService(EventDispatcher eventDispatcher)
        {
            _dispatcher = eventDispatcher;
        }

        public long Seed { get; set; }

        public TimeSpan DispatchPeriod
        {
            get { return _dispatcher.DispatchPeriod; }
            set { _dispatcher.DispatchPeriod = value; }
        }

        public int DispatchSize
        {
            get { return _dispatcher.DispatchSize; }
            set { _dispatcher.DispatchSize = value; }
        }

        public EventsConfig Config
        {
            get { return _conf; }
        }

        public void Configure(EventsConfig conf)
        {
            _conf = conf;
        }

        /// <summary>
        /// Config is set before the dispatch settings, which are forwarded to the dispatcher.
        /// </summary>
        public void Configure(EventsConfig conf, int dispatchSize, TimeSpan dispatchPeriod)
        {
            Configure(conf);
            DispatchSize = dispatchSize;
            DispatchPeriod = dispatchPeriod;
        }

        public void SetVariable(string key, string value)
        {
            lock (_dispatcher.ModelFormatter.Lock)
                _dispatcher.ModelFormatter.Variables[key] = value;
        }

        public void SetVariable(string key, Func<string> valueGetter)
        {
            lock (_dispatcher.ModelFormatter.Lock)
                _dispatcher.ModelFormatter.DynamicVariables[key] = valueGetter;
        }

        public void ClearVariable(string key)
        {
            lock (_dispatcher.ModelFormatter.Lock)
            {
                _dispatcher.ModelFormatter.Variables.Remove(key);
                _dispatcher.ModelFormatter.DynamicVariables.Remove(key);
            }
        }

        public void SendEvent(ESEventBase e)
        {
            SendEvent(e, false);
        }

        public void SendEvent(ESEventBase e, bool force)
        {
            if (_conf == null)
            {
                _dispatcher.Collect(e);
                return;
            }
            var info = _conf.Get(e);
            // force skips sampling but still needs a configured EventInfo. Condition is also
            // passed on to the dispatcher.
            if (force ? info != null : Condition(info))
            {
                _dispatcher.SendEvent(e, info, _conf, Condition);
            }
        }

        private bool Condition(EventInfo info)
        {
            // Compares Seed reduced modulo MaxPercent with the event's percent. Seed 123456789
            // gives 23456789, which passes only if GetPercent returns at least that.
            return info != null && Seed % MaxPercent <= info.GetPercent(_conf);
        }
    }
}
