using System;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Utils
{
    /// <summary>
    /// Task helpers: background runs that are counted (pending/running), and tasks made from events, callbacks and tokens.
    /// </summary>
    public static class TaskUtils
    {
        private static int _pendingTasks;
        private static int _runningTasks;

        public static readonly Task CompletedTask = Task.FromResult(true);

        public static int PendingTasks => Volatile.Read(ref _pendingTasks);

        public static int RunningTasks => Volatile.Read(ref _runningTasks);

        public static Task Run(Action action, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Start(() => { action(); return true; }, cancellationToken, TaskCreationOptions.None);
        }

        public static Task<T> Run<T>(Func<T> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Start(func, cancellationToken, TaskCreationOptions.None);
        }

        public static Task Run(Func<Task> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Start(func, cancellationToken, TaskCreationOptions.None).Unwrap();
        }

        public static Task<T> Run<T>(Func<Task<T>> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Start(func, cancellationToken, TaskCreationOptions.None).Unwrap();
        }

        public static Task RunLong(Action action, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Start(() => { action(); return true; }, cancellationToken, TaskCreationOptions.LongRunning);
        }

        public static Task RunLong(Func<Task> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Start(func, cancellationToken, TaskCreationOptions.LongRunning).Unwrap();
        }

        public static Task<T> RunLong<T>(Func<T> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Start(func, cancellationToken, TaskCreationOptions.LongRunning);
        }

        private static Task<T> Start<T>(Func<T> func, CancellationToken cancellationToken, TaskCreationOptions options)
        {
            Interlocked.Increment(ref _pendingTasks);
            var started = 0;
            var task = Task.Factory.StartNew(() =>
            {
                started = 1;
                Interlocked.Decrement(ref _pendingTasks);
                Interlocked.Increment(ref _runningTasks);
                try
                {
                    return func();
                }
                finally
                {
                    Interlocked.Decrement(ref _runningTasks);
                }
            }, cancellationToken, options, TaskScheduler.Default);
            // a task cancelled before it started never ran its body: take it off the pending count
            task.ContinueWith(t => { if (started == 0) Interlocked.Decrement(ref _pendingTasks); }, TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }

        /// <summary>Completes the first time the event fires (then unsubscribes); cancelled by the token.</summary>
        public static Task FromEvent(Action<Action> subscribe, Action<Action> unsubscribe, CancellationToken cancellationToken = default(CancellationToken))
        {
            var handlers = new System.Collections.Generic.Dictionary<Action<bool>, Action>();
            return FromEvent<bool>(
                h => { Action a = () => h(true); handlers[h] = a; subscribe(a); },
                h => unsubscribe(handlers[h]),
                cancellationToken);
        }

        /// <summary>Completes with the argument of the first firing of the event (then unsubscribes); cancelled by the token.</summary>
        public static Task<T> FromEvent<T>(Action<Action<T>> subscribe, Action<Action<T>> unsubscribe, CancellationToken cancellationToken = default(CancellationToken))
        {
            var tcs = new TaskCompletionSource<T>();
            if (cancellationToken.IsCancellationRequested)
            {
                tcs.SetCanceled();
                return tcs.Task;
            }
            CancellationTokenRegistration registration = default(CancellationTokenRegistration);
            Action<T> handler = null;
            var done = 0;
            handler = arg =>
            {
                if (Interlocked.Exchange(ref done, 1) != 0) return;
                unsubscribe(handler);
                registration.Dispose();
                tcs.TrySetResult(arg);
            };
            subscribe(handler);
            registration = cancellationToken.Register(() =>
            {
                if (Interlocked.Exchange(ref done, 1) != 0) return;
                unsubscribe(handler);
                tcs.TrySetCanceled();
            });
            return tcs.Task;
        }

        /// <summary>Starts the work, handing it a callback; the task completes when the work calls it back.</summary>
        public static Task FromCallback(Action<Action> start)
        {
            var tcs = new TaskCompletionSource<bool>();
            start(() => tcs.TrySetResult(true));
            return tcs.Task;
        }

        /// <summary>Yields once, then throws <see cref="OperationCanceledException"/> if the token is cancelled.</summary>
        public static async Task InterruptIfCanceled(CancellationToken cancellationToken)
        {
            await Task.Yield();
            cancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>A task that completes when the token is cancelled.</summary>
        public static Task FromCancellationToken(this CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            cancellationToken.Register(() => tcs.TrySetResult(true));
            return tcs.Task;
        }

        /// <summary>
        /// A task that completes when the token is cancelled; the abandoned <paramref name="observedTask"/>'s failure is observed so it is not lost unhandled.
        /// </summary>
        public static Task FromCancellationToken(this CancellationToken cancellationToken, Task observedTask)
        {
            observedTask.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
            return FromCancellationToken(cancellationToken);
        }

        /// <summary>A token source cancelled as soon as the task completes (in any way).</summary>
        public static CancellationTokenSource CancelOnTaskCompletedSource(Task task)
        {
            var source = new CancellationTokenSource();
            task.ContinueWith(t => source.Cancel(), TaskContinuationOptions.ExecuteSynchronously);
            return source;
        }
    }
}
