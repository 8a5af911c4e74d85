/*
 * Subscribes handlers to observables and records each subscription under its source and handler. A
 * subscription can later be removed by handler alone, by cancellation token or by a returned
 * token. An observable can be given a replay counterpart that SubscribeWithReplay subscribes to
 * instead. Bookkeeping stays keyed by the original source, so Unsubscribe works in both cases.
 * Both tables hold their keys weakly, so their entries go away once the source is collected.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Core.Events
{
    public static class ObservableReplayExtensions
    {
        private static readonly ConditionalWeakTable<object, object> Replays = new ConditionalWeakTable<object, object>();

        /// <summary>
        /// Holds, per source, each handler's live subscriptions in the order they were made.
        /// Delegate equality means a new delegate for the same method and target finds the same
        /// list.
        /// </summary>
        private static readonly ConditionalWeakTable<object, Dictionary<Delegate, List<IDisposable>>> Subscriptions =
            new ConditionalWeakTable<object, Dictionary<Delegate, List<IDisposable>>>();

        public static void RegisterReplay<T>(IObservable<T> subject, IObservable<T> replay)
        {
            // Removing first lets a later registration replace an earlier one, since Add throws
            // for an existing key.
            Replays.Remove(subject);
            Replays.Add(subject, replay);
        }

        public static void SubscribeWithReplayWithCancellation<T>(this IObservable<T> source, Action<T> handler, CancellationToken cancellationToken)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            if (cancellationToken.IsCancellationRequested) return;

            var subscription = SubscribeWithReplay(source, handler);
            // Removes exactly this subscription, so other subscriptions of the same handler
            // survive.
            cancellationToken.Register(() => Remove(source, handler, subscription));
        }

        public static IDisposable SubscribeWithReplay<T>(this IObservable<T> source, Action<T> handler)
        {
            object replay;
            return Track(source, Replays.TryGetValue(source, out replay) ? (IObservable<T>)replay : source, handler);
        }

        public static IDisposable SubscribeHandler<T>(this IObservable<T> source, Action<T> handler)
        {
            return Track(source, source, handler);
        }

        public static SubscriptionToken SubscribeWithToken<T>(this IObservable<T> source, Action handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            // A fresh wrapper per call means this subscription can only be removed through the
            // returned token.
            Action<T> wrapper = _ => handler();
            var subscription = SubscribeHandler<T>(source, wrapper);
            return new SubscriptionToken(Disposable.Create(() => Remove(source, wrapper, subscription)));
        }

        private static IDisposable Track<T>(IObservable<T> source, IObservable<T> observable, Action<T> handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));

            // The subscription is recorded before the real subscribe call. A removal that races
            // with it finds the wrapper, and Set then disposes the inner subscription at once.
            var byHandler = Subscriptions.GetOrCreateValue(source);
            var subscription = new Subscription();
            lock (byHandler)
            {
                List<IDisposable> list;
                if (!byHandler.TryGetValue(handler, out list))
                {
                    byHandler[handler] = list = new List<IDisposable>();
                }
                list.Add(subscription);
            }

            subscription.Set(ObservableExtensions.Subscribe(observable, handler));
            return subscription;
        }

        public static void Unsubscribe<T>(this IObservable<T> source, Action<T> handler)
        {
            // Removes only the newest subscription of this handler. For example, after the same
            // handler is subscribed twice, two calls are needed.
            if (handler == null) return;
            Remove(source, handler, null);
        }

        private static void Remove(object source, Delegate handler, IDisposable which)
        {
            Dictionary<Delegate, List<IDisposable>> byHandler;
            if (!Subscriptions.TryGetValue(source, out byHandler)) return;

            IDisposable subscription = null;
            lock (byHandler)
            {
                List<IDisposable> list;
                if (byHandler.TryGetValue(handler, out list) && list.Count > 0)
                {
                    // A null target means the latest entry; a specific entry that was already
                    // removed gives -1, and nothing is disposed.
                    var index = which == null ? list.Count - 1 : list.IndexOf(which);
                    if (index >= 0)
                    {
                        subscription = list[index];
                        list.RemoveAt(index);
                    }
                    if (list.Count == 0) byHandler.Remove(handler);
                }
            }

            // Disposed after leaving the lock, so teardown of the subscription never runs while
            // the lock is held.
            subscription?.Dispose();
        }

        private sealed class Subscription : IDisposable
        {
            private IDisposable _inner;
            private bool _disposed;

            public void Set(IDisposable inner)
            {
                lock (this)
                {
                    if (!_disposed)
                    {
                        _inner = inner;
                        return;
                    }
                }
                // Already disposed: the late inner subscription is torn down immediately instead
                // of being stored.
                inner.Dispose();
            }

            public void Dispose()
            {
                IDisposable inner;
                lock (this)
                {
                    if (_disposed) return;
                    _disposed = true;
                    inner = _inner;
                    _inner = null;
                }
                inner?.Dispose();
            }
        }
    }
}
