/*
 * Lets Action handlers subscribe to and unsubscribe from Unit observables by the handler itself
 * rather than by the returned IDisposable. Subscribe wraps the handler in HandlerObserver and
 * records the subscription in a table keyed weakly by observable and then by handler. Unsubscribe
 * looks up the same pair and disposes one recorded subscription.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Evtero;
using Evtero.Ext;

namespace BRITEVEX.Machines
{
    public static class UnitSubjectExtensions
    {
        public static void Raise(this IObserver<Unit> observer)
        {
            ObserverExtensions.Raise(observer);
        }

        /// <summary>
        /// ConditionalWeakTable entries do not keep the observable alive, and each inner dictionary
        /// is locked while it is read or changed.
        /// </summary>
        private static readonly ConditionalWeakTable<object, Dictionary<Action, List<IDisposable>>> Subscriptions =
            new ConditionalWeakTable<object, Dictionary<Action, List<IDisposable>>>();

        public static IDisposable Subscribe(this IObservable<Unit> observable, Action handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));

            var subscription = observable.Subscribe(new HandlerObserver(handler));
            var byHandler = Subscriptions.GetOrCreateValue(observable);
            lock (byHandler)
            {
                List<IDisposable> list;
                if (!byHandler.TryGetValue(handler, out list))
                {
                    byHandler[handler] = list = new List<IDisposable>();
                }
                list.Add(subscription);
            }

            return subscription;
        }

        public static void Unsubscribe(this IObservable<Unit> observable, Action handler)
        {
            if (handler == null) return;

            Dictionary<Action, List<IDisposable>> byHandler;
            if (!Subscriptions.TryGetValue(observable, out byHandler)) return;

            IDisposable subscription = null;
            lock (byHandler)
            {
                List<IDisposable> list;
                if (byHandler.TryGetValue(handler, out list) && list.Count > 0)
                {
                    // The most recent subscription for the handler goes first: after subscribing
                    // the same handler twice, one Unsubscribe disposes only the second. Keys match
                    // by delegate equality, so an equal delegate for the same method and target
                    // also matches.
                    subscription = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);
                    if (list.Count == 0) byHandler.Remove(handler);
                }
            }

            // Disposal runs outside the lock, so the lock is not held while the observable handles
            // the unsubscription.
            subscription?.Dispose();
        }

        private sealed class HandlerObserver : IObserver<Unit>
        {
            private readonly Action _handler;

            public HandlerObserver(Action handler)
            {
                _handler = handler;
            }

            public void OnNext(Unit value)
            {
                _handler();
            }

            public void OnError(Exception error)
            {
                // Rethrows the error with its original stack trace; completion is ignored.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }

            public void OnCompleted()
            {
                return;
            }
        }
    }
}
