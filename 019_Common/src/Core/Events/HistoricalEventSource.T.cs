/*
 * Keeps every raised value so that a late subscriber receives all of them. Raise records the value
 * and passes it to the base under a lock. SubscribeWithReplay takes the same lock to subscribe and
 * copy the history, so a new subscriber is either registered before a given Raise or finds that
 * value in its copy. History grows with each Raise until Clear empties it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Core.Events
{
    public class HistoricalEventSource<T> : EventSource<T>
    {
        private readonly object _historyLock = new object();
        private readonly List<T> _history = new List<T>();

        public override void Raise(T value)
        {
            lock (_historyLock)
            {
                _history.Add(value);
                base.Raise(value);
            }
        }

        public void SubscribeWithReplay(Action<T> handler)
        {
            T[] history;
            lock (_historyLock)
            {
                Subscribe(handler);
                history = _history.ToArray();
            }
            foreach (var value in history)
            {
                handler(value);
            }
        }

        public void SubscribeWithReplayWithCancellation(Action<T> handler, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return;
            SubscribeWithReplay(handler);
            cancellationToken.Register(() => Unsubscribe(handler));
        }

        /// <summary>
        /// Forgets past values only; current subscribers stay subscribed.
        /// </summary>
        public void Clear()
        {
            lock (_historyLock)
            {
                _history.Clear();
            }
        }
    }
}
