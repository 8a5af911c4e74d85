using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Shared
{
    /// <summary>
    /// The aggregators' event streams as other versions' callers use them, with handlers in place of subscriptions
    /// (SessionTrackingService): SubscribeWithReplay(handler) hands the handler what the stream already sent (the
    /// replay the aggregator made of it, EventAggregatorBase.CreateConnectedReplay) and then what it sends; later,
    /// Unsubscribe(handler) with the same handler ends that subscription.
    /// </summary>
    public static class SubjectHandlerExtensions
    {
        private static readonly ConditionalWeakTable<object, object> Replays = new ConditionalWeakTable<object, object>();

        private static readonly ConditionalWeakTable<object, Dictionary<Delegate, List<IDisposable>>> Subscriptions =
            new ConditionalWeakTable<object, Dictionary<Delegate, List<IDisposable>>>();

        /// <summary>Kept by the aggregator when it makes the replay of one of its streams.</summary>
        public static void RegisterReplay<T>(IObservable<T> source, IObservable<T> replay)
        {
            Replays.AddOrUpdate(source, replay);
        }

        /// <summary>What the stream sent before (when its aggregator keeps a replay of it), then what it sends.</summary>
        public static IDisposable SubscribeWithReplay<T>(this IObservable<T> observable, Action<T> handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));

            object replay;
            var source = Replays.TryGetValue(observable, out replay) ? (IObservable<T>) replay : observable;
            return Track(observable, handler, source.Subscribe(new HandlerObserver<T>(handler)));
        }

        /// <summary>A handler subscription that Unsubscribe(handler) can end.</summary>
        public static IDisposable SubscribeHandler<T>(this IObservable<T> observable, Action<T> handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));

            return Track(observable, handler, observable.Subscribe(new HandlerObserver<T>(handler)));
        }

        /// <summary>Ends the last subscription of the handler (as removing a delegate from an event does).</summary>
        public static void Unsubscribe<T>(this IObservable<T> observable, Action<T> handler)
        {
            if (handler == null) return;

            Dictionary<Delegate, List<IDisposable>> byHandler;
            if (!Subscriptions.TryGetValue(observable, out byHandler)) return;

            IDisposable subscription = null;
            lock (byHandler)
            {
                List<IDisposable> list;
                if (byHandler.TryGetValue(handler, out list) && list.Count > 0)
                {
                    subscription = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);
                    if (list.Count == 0) byHandler.Remove(handler);
                }
            }

            subscription?.Dispose();
        }

        private static IDisposable Track(object observable, Delegate handler, IDisposable subscription)
        {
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

        private sealed class HandlerObserver<T> : IObserver<T>
        {
            private readonly Action<T> _handler;

            public HandlerObserver(Action<T> handler)
            {
                _handler = handler;
            }

            public void OnNext(T value)
            {
                _handler(value);
            }

            // As Rx's handler subscriptions: a failed stream's error is thrown on.
            public void OnError(Exception error)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }

            // A completed stream sends no more; the handler has nothing to do.
            public void OnCompleted()
            {
                return;
            }
        }
    }
}
