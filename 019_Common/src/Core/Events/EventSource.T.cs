/*
 * Keeps subscribers in a list that each Subscribe or Unsubscribe replaces instead of changing, so
 * Raise takes the current list under the lock and invokes it outside the lock. Handlers added or
 * removed during a raise affect only later raises. Dispose drops all handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Core.Events
{
    public class EventSource<T> : IEventSource<T>, IDisposable
    {
        private readonly object _lock = new object();
        private List<Action<T>> _handlers = new List<Action<T>>();

        public void Subscribe(Action<T> handler)
        {
            lock (_lock)
            {
                _handlers = new List<Action<T>>(_handlers) { handler };
            }
        }

        public void SubscribeWithCancellation(Action<T> handler, CancellationToken cancellationToken)
        {
            // An already cancelled token subscribes nothing; otherwise the registration removes
            // the handler once cancellation happens.
            if (cancellationToken.IsCancellationRequested) return;
            Subscribe(handler);
            cancellationToken.Register(() => Unsubscribe(handler));
        }

        public void Unsubscribe(Action<T> handler)
        {
            lock (_lock)
            {
                var handlers = new List<Action<T>>(_handlers);
                // Removes only the first match, so a handler subscribed twice needs two
                // unsubscribes.
                handlers.Remove(handler);
                _handlers = handlers;
            }
        }

        public virtual void Raise(T value)
        {
            List<Action<T>> handlers;
            lock (_lock)
            {
                handlers = _handlers;
            }
            foreach (var handler in handlers)
            {
                handler(value);
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _handlers = new List<Action<T>>();
            }
        }
    }
}
