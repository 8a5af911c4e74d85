/*
 * Starts work on the default thread-pool scheduler and counts tasks that are queued but not
 * started, and tasks that are running. It also turns events, callbacks and cancellation tokens
 * into tasks. Every Run and RunLong overload goes through Start, which keeps both counters.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Utils
{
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
            // For async functions the counters cover only the synchronous part up to the first
            // await; the running count drops when the inner task is returned, not when it
            // finishes.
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
            // Counted as pending before scheduling, so the count can't dip below zero when the
            // task starts at once.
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
            // If the token cancels the task before it starts, the delegate never runs and started
            // stays 0, so this undoes the pending count. For example, with an already canceled
            // token the pending count goes to 1 and back to 0, and the running count never moves.
            task.ContinueWith(t => { if (started == 0) Interlocked.Decrement(ref _pendingTasks); }, TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }

        public static Task FromEvent(Action<Action> subscribe, Action<Action> unsubscribe, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Maps each bool handler to the Action actually subscribed, so unsubscribe receives
            // that same instance.
            var handlers = new System.Collections.Generic.Dictionary<Action<bool>, Action>();
            return FromEvent<bool>(
                h => { Action a = () => h(true); handlers[h] = a; subscribe(a); },
                h => unsubscribe(handlers[h]),
                cancellationToken);
        }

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
                // The done flag lets only the first of the event or the cancellation act; later
                // events and a late cancel do nothing.
                if (Interlocked.Exchange(ref done, 1) != 0) return;
                unsubscribe(handler);
                // If the event fires during subscribe, registration is still default and this call
                // does nothing; the callback registered next then finds done set and returns.
                registration.Dispose();
                tcs.TrySetResult(arg);
            };
            subscribe(handler);
            // A token canceled between the check above and this call runs the callback at once,
            // which unsubscribes immediately.
            registration = cancellationToken.Register(() =>
            {
                if (Interlocked.Exchange(ref done, 1) != 0) return;
                unsubscribe(handler);
                tcs.TrySetCanceled();
            });
            return tcs.Task;
        }

        public static Task FromCallback(Action<Action> start)
        {
            var tcs = new TaskCompletionSource<bool>();
            // TrySetResult makes repeated callbacks harmless; an exception thrown by start
            // propagates from this call.
            start(() => tcs.TrySetResult(true));
            return tcs.Task;
        }

        public static async Task InterruptIfCanceled(CancellationToken cancellationToken)
        {
            // Yield forces the method to continue asynchronously before the check, and throwing
            // here ends the task in the canceled state.
            await Task.Yield();
            cancellationToken.ThrowIfCancellationRequested();
        }

        public static Task FromCancellationToken(this CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            // The task completes successfully, not as canceled, when the token is canceled; for a
            // token that can never cancel, it never completes.
            cancellationToken.Register(() => tcs.TrySetResult(true));
            return tcs.Task;
        }

        public static Task FromCancellationToken(this CancellationToken cancellationToken, Task observedTask)
        {
            // Reading Exception of a faulted observedTask marks it as observed; its outcome
            // doesn't affect the returned task.
            observedTask.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
            return FromCancellationToken(cancellationToken);
        }

        public static CancellationTokenSource CancelOnTaskCompletedSource(Task task)
        {
            var source = new CancellationTokenSource();
            // Cancels whether the task succeeds, faults or is canceled.
            task.ContinueWith(t => source.Cancel(), TaskContinuationOptions.ExecuteSynchronously);
            return source;
        }
    }
}
