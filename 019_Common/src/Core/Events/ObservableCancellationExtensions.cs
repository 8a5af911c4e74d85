using System;
using System.Threading;
using Evtero;

namespace Core.Events
{
    /// <summary>
    /// SubscribeWithCancellation, as EventSource has it, on an observable (the machines' event aggregator's subjects):
    /// the handler is called for each value until the token is cancelled, then the subscription is disposed.
    /// </summary>
    public static class ObservableCancellationExtensions
    {
        public static void SubscribeWithCancellation<T>(this IObservable<T> source, Action<T> handler, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return;
            var subscription = ObservableExtensions.Subscribe(source, handler);
            cancellationToken.Register(subscription.Dispose);
        }

        /// <summary>A subject of units (a signal): the handler takes no value.</summary>
        public static void SubscribeWithCancellation(this IObservable<Unit> source, Action handler, CancellationToken cancellationToken)
        {
            SubscribeWithCancellation<Unit>(source, _ => handler(), cancellationToken);
        }
    }
}
