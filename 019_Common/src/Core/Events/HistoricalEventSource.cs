/*
 * Remembers only whether Raise has happened since construction or the last Clear, and replays one
 * call to a handler that subscribes afterwards. Subscribing and reading the flag share the lock
 * that Raise holds while it sets the flag and calls the handlers. A new handler is therefore
 * called either by that Raise or by the replay, and is not skipped.
 */
using System;
using System.Threading;

namespace Core.Events
{
    public class HistoricalEventSource : EventSource
    {
        private readonly object _historyLock = new object();
        private bool _raised;

        public override void Raise()
        {
            lock (_historyLock)
            {
                _raised = true;
                base.Raise();
            }
        }

        public void SubscribeWithReplay(Action handler)
        {
            bool raised;
            lock (_historyLock)
            {
                Subscribe(handler);
                raised = _raised;
            }
            if (raised) handler();
        }

        public void SubscribeWithReplayWithCancellation(Action handler, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return;
            SubscribeWithReplay(handler);
            cancellationToken.Register(() => Unsubscribe(handler));
        }

        public void Clear()
        {
            lock (_historyLock)
            {
                _raised = false;
            }
        }
    }
}
