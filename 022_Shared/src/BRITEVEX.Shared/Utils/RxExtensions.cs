/*
 * Lets an observer receive values without keeping its owner alive. WeakSubscribe wraps the owner
 * in a WeakObserver, which holds it only by a weak reference, and in a WeakSubscription, which
 * subscribes itself to the source. Each notification goes to the weak observer first. If the owner
 * has been collected by then, the subscription disposes itself, so an unused subscription ends at
 * the next notification rather than immediately.
 */
using System;
using System.Reactive;

namespace BRITEVEX.Shared.Utils
{
    /// <summary>
    /// Based on https://github.com/Reactive-Extensions/Rx.NET/blob/master/Samples/RxWeakSubscribe/RxExtensions.cs
    /// </summary>
    public static class RxExtensions
    {
        /// <summary>
        /// The callback receives the holder as an argument, so it does not need to capture it. A
        /// delegate that captured the holder would keep it alive through the strong reference the
        /// subscription holds.
        /// </summary>
        public static IDisposable WeakSubscribe<THolder, TData>(this IObservable<TData> observable, 
            THolder holder, Action<THolder, TData> onNext)
        {
            return new WeakSubscription<TData>(observable, new WeakObserver<THolder, TData>(holder, onNext));
        }

        private class WeakSubscription<T> : IDisposable, IObserver<T>
        {
            private readonly IDisposable subscription;
            private bool disposed;
            private WeakObserver<T> reference;

            public WeakSubscription(IObservable<T> observable, WeakObserver<T> observer)
            {
                reference = observer;
                subscription = observable.Subscribe(this);
            }

            void IObserver<T>.OnCompleted()
            {
                reference.OnCompleted();
                if (!reference.IsAlive)
                {
                    Dispose();
                }
            }

            void IObserver<T>.OnError(Exception error)
            {
                reference.OnError(error);
                if (!reference.IsAlive)
                {
                    Dispose();
                }
            }

            void IObserver<T>.OnNext(T value)
            {
                reference.OnNext(value);
                if (!reference.IsAlive)
                {
                    Dispose();
                }
            }

            public void Dispose()
            {
                // The flag makes repeated Dispose calls harmless, so the source subscription is
                // disposed only once.
                if (!disposed)
                {
                    disposed = true;
                    subscription.Dispose();    
                }
            }
        }
    }

    public abstract class WeakObserver<TData> : IObserver<TData>
    {
        public abstract bool IsAlive { get; }
        public abstract void OnCompleted();
        public abstract void OnError(Exception error);
        public abstract void OnNext(TData value);        
    }

    public class WeakObserver<THolder, TData> : WeakObserver<TData>
    {
        private WeakReference _holder;
        private Action<THolder, TData> _onNext;

        public override bool IsAlive { get { return _holder.IsAlive; } }

        public WeakObserver(THolder holder, Action<THolder, TData> onNext)
        {
            _holder = new WeakReference(holder);
            _onNext = onNext;
        }

        /// <summary>
        /// Completion and errors are ignored here; only OnNext reaches the holder's callback.
        /// </summary>
        public override void OnCompleted()
        {
        }

        public override void OnError(Exception error)
        {                    
        }

        public override void OnNext(TData value)
        {
            // Reads the target once and skips the callback when the holder has already been
            // collected.
            var holder = (THolder)_holder.Target;
            if (holder != null)
            {
                _onNext(holder, value);
            }
        }
    }
}
