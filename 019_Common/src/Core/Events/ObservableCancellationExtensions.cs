/*
 * Ties an observable subscription's lifetime to a cancellation token: the subscription is disposed
 * when the token is canceled, and nothing is subscribed if it already is.
 */
using System;
using System.Threading;
using Evtero;

namespace Core.Events
{
    public static class ObservableCancellationExtensions
    {
        public static void SubscribeWithCancellation<T>(this IObservable<T> source, Action<T> handler, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return;
            var subscription = ObservableExtensions.Subscribe(source, handler);
            cancellationToken.Register(subscription.Dispose);
        }

        public static void SubscribeWithCancellation(this IObservable<Unit> source, Action handler, CancellationToken cancellationToken)
        {
            // Adapts the parameterless handler by ignoring the Unit value.
            SubscribeWithCancellation<Unit>(source, _ => handler(), cancellationToken);
        }
    }
}
