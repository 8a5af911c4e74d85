/*
 * Disposes the wrapped subscription at most once, even when Dispose runs on several threads at the
 * same time. IsDisposed reports true from the first Dispose on.
 */
using System;
using System.Threading;

namespace Core.Events
{
    public sealed class SubscriptionToken : IDisposable
    {
        private IDisposable _subscription;

        public SubscriptionToken(IDisposable subscription)
        {
            _subscription = subscription ?? throw new ArgumentNullException(nameof(subscription));
        }

        public bool IsDisposed => Volatile.Read(ref _subscription) == null;

        public void Dispose()
        {
            Interlocked.Exchange(ref _subscription, null)?.Dispose();
        }
    }
}
