/*
 * In-process publish/subscribe keyed by topic and event name. Subscribe stores a typed
 * subscription under a lock. Publish copies the matching list under the lock and then delivers
 * outside it, in registration order, on the publishing thread. Because of that copy, handlers can
 * subscribe or unsubscribe during delivery without changing the current publish. A handler
 * exception is logged and swallowed unless rethrowing is configured, in which case the remaining
 * handlers are skipped. Each returned subscription removes itself when disposed.
 */
using System;
using System.Collections.Generic;
using EventBus.Logs;
using XLog;
using LogLevel = EventBus.Logs.LogLevel;

namespace EventBus
{
    public class EventBusService : IEventBusService, IDisposable, Serializable.IEventBusDeserializableSubscriber
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("EventBus");

        private readonly object _lock = new object();
        /// <summary>
        /// Keys come from Key(). A list is removed once it becomes empty, so the dictionary's Count
        /// reflects only keys that still have live subscribers.
        /// </summary>
        private readonly Dictionary<string, List<Subscription>> _subscriptions = new Dictionary<string, List<Subscription>>();
        private readonly LogsConfiguration _logs;
        private readonly bool _raiseIfSubscribersOnDispose;
        private readonly bool _rethrowHandlersExceptions;

        public EventBusService(IEventBusConfiguration configuration)
        {
            // A null configuration gives the defaults: no throw on dispose and no rethrow of
            // handler exceptions.
            _logs = configuration?.LogsConfiguration ?? new LogsConfiguration();
            _raiseIfSubscribersOnDispose = configuration != null && configuration.RaiseIfSubscribersOnDispose;
            _rethrowHandlersExceptions = configuration != null && configuration.RethrowHandlersExceptions;
        }

        public void Publish<T>(string topic, string eventName, T data)
        {
            Subscription[] targets;
            lock (_lock)
            {
                List<Subscription> list;
                // The list is copied so that the lock is not held while handlers run.
                targets = _subscriptions.TryGetValue(Key(topic, eventName), out list) ? list.ToArray() : Array.Empty<Subscription>();
            }
            // Both the per-topic setting and the logger must allow Trace; data is formatted into
            // the message only when both do.
            if (_logs.IsEnabled(topic, LogLevel.Trace) && Log.IsEnabled(XLog.LogLevel.Trace))
            {
                Log.Trace($"Publish {topic}/{eventName} ({targets.Length} subscribers): {data}");
            }
            foreach (Subscription subscription in targets)
            {
                try
                {
                    // A subscriber whose type does not match the data silently receives nothing
                    // from this publish.
                    subscription.Deliver(data);
                }
                catch (Exception ex)
                {
                    if (_logs.IsEnabled(topic, LogLevel.Error))
                    {
                        Log.Error($"Handler of {topic}/{eventName} failed", ex);
                    }
                    if (_rethrowHandlersExceptions)
                    {
                        // The exception is rethrown with its stack intact, and later subscribers
                        // in the copy are not called.
                        throw;
                    }
                }
            }
        }

        public IDisposable SubscribeDeserializableData<T>(string topic, string eventName, Action<T> handler)
            where T : EventBus.Events.Data.IFastDeserializable, new()
        {
            return SerializableEventBusExtensions.SubscribeDeserializableData(this, topic, eventName, handler);
        }

        public IDisposable Subscribe<T>(string topic, string eventName, Action<T> handler, Func<T, bool> filter = null)
        {
            // A null handler is rejected before anything is registered.
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            // The filter is optional; when it is null, every value of a matching type reaches the
            // handler.
            var subscription = new Subscription<T>(this, Key(topic, eventName), handler, filter);
            lock (_lock)
            {
                List<Subscription> list;
                if (!_subscriptions.TryGetValue(subscription.Key, out list))
                {
                    _subscriptions[subscription.Key] = list = new List<Subscription>();
                }
                list.Add(subscription);
            }
            // Disposing the returned object unsubscribes it.
            return subscription;
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (_raiseIfSubscribersOnDispose && _subscriptions.Count > 0)
                {
                    throw new InvalidOperationException("EventBus disposed with live subscriptions: " + string.Join(", ", _subscriptions.Keys));
                }
                // After the clear, Dispose on a subscription created earlier finds nothing to
                // remove and does nothing.
                _subscriptions.Clear();
            }
        }

        private void Remove(Subscription subscription)
        {
            lock (_lock)
            {
                List<Subscription> list;
                // Removal is by reference, so disposing the same subscription twice is harmless.
                if (_subscriptions.TryGetValue(subscription.Key, out list) && list.Remove(subscription) && list.Count == 0)
                {
                    _subscriptions.Remove(subscription.Key);
                }
            }
        }

        private static string Key(string topic, string eventName) => topic + "\u0001" + eventName;

        private abstract class Subscription : IDisposable
        {
            private readonly EventBusService _owner;
            /// <summary>
            /// Volatile so that a Dispose on another thread is seen by a Deliver still running from
            /// a copy taken before the removal.
            /// </summary>
            protected volatile bool Disposed;

            protected Subscription(EventBusService owner, string key)
            {
                _owner = owner;
                Key = key;
            }

            public string Key { get; }

            public abstract void Deliver(object data);

            public void Dispose()
            {
                // The flag is set before removal, so a publish that is already delivering from its
                // copy skips this subscription.
                Disposed = true;
                _owner.Remove(this);
            }
        }

        private sealed class Subscription<T> : Subscription
        {
            private readonly Action<T> _handler;
            private readonly Func<T, bool> _filter;

            public Subscription(EventBusService owner, string key, Action<T> handler, Func<T, bool> filter)
                : base(owner, key)
            {
                _handler = handler;
                _filter = filter;
            }

            public override void Deliver(object data)
            {
                if (Disposed)
                {
                    return;
                }
                T value;
                if (data is T typed)
                {
                    value = typed;
                }
                else if (data == null && default(T) == null)
                {
                    value = default(T);
                }
                else
                {
                    return;
                }
                // The filter runs on the publishing thread before the handler. When it returns
                // false, this subscription gets nothing.
                if (_filter == null || _filter(value))
                {
                    _handler(value);
                }
            }
        }
    }
}
