/*
 * Holds parameterless handlers and calls them all on Raise. Every change builds a new list instead
 * of editing the current one. Raise takes the current list under the lock and calls the handlers
 * outside it, so a handler may subscribe or unsubscribe while it is being called. Such changes
 * take effect from the next Raise.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Core.Events
{
    public class EventSource : IDisposable
    {
        private readonly object _lock = new object();
        /// <summary>
        /// Never changed once published; Subscribe, Unsubscribe and Dispose swap in a new list, so
        /// a list Raise has taken stays stable.
        /// </summary>
        private List<Action> _handlers = new List<Action>();

        public void Subscribe(Action handler)
        {
            lock (_lock)
            {
                _handlers = new List<Action>(_handlers) { handler };
            }
        }

        public void SubscribeWithCancellation(Action handler, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return;
            Subscribe(handler);
            cancellationToken.Register(() => Unsubscribe(handler));
        }

        public void Unsubscribe(Action handler)
        {
            lock (_lock)
            {
                var handlers = new List<Action>(_handlers);
                // List.Remove drops only the first match, so a handler subscribed twice is called
                // twice per Raise and needs two Unsubscribe calls.
                handlers.Remove(handler);
                _handlers = handlers;
            }
        }

        public virtual void Raise()
        {
            List<Action> handlers;
            lock (_lock)
            {
                handlers = _handlers;
            }
            foreach (var handler in handlers)
            {
                handler();
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _handlers = new List<Action>();
            }
        }
    }
}
