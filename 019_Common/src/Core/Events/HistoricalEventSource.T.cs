using System;
using System.Collections.Generic;
using System.Threading;

namespace Core.Events
{
    /// <summary>
    /// An <see cref="EventSource{T}"/> that keeps every raised value: a subscriber "with replay" first gets
    /// the past values in order, then the new ones.
    /// </summary>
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

        /// <summary>Forgets the raised values.</summary>
        public void Clear()
        {
            lock (_historyLock)
            {
                _history.Clear();
            }
        }
    }
}
