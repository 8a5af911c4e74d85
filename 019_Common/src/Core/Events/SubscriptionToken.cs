using System;
using System.Threading;

namespace Core.Events
{
    /// <summary>
    /// A handler's subscription to an aggregator's subject, as SubscribeWithToken hands it out
    /// (MachinesEventAggregatorAdapter keeps them): disposing it ends the subscription, once.
    /// </summary>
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
