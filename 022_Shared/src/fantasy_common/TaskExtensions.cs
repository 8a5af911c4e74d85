/*
 * Extension methods that chain work onto a task: each public method creates a Routine and hands
 * its arguments to the matching Routine method. Most chaining steps follow the same order: await
 * first, check cancelToken, optionally move to a scheduler, check cancelToken again, then run
 * next. Cancellation in those steps ends the chain quietly with a default value instead of
 * throwing, while exceptions are logged through one static logger and rethrown. Catch, Ignore and
 * Finally handle failures of first instead. ExecuteTaskWithRetriesAfterTimeout and
 * ThrowIfCancelled are standalone helpers that do not use Routine.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Threading;

namespace SYDENOR.Common
{
    /// <summary>
    /// Every method returns a new task and leaves first untouched, so several continuations can be
    /// attached to the same task.
    /// </summary>
    public static class TaskExtensions
    {
        // Non-async
        public static Task<Unit> Then(this Task first, Action next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            // Awaits first, then runs next unless cancelToken is set. The Task<Unit> completes
            // with Unit.Nothing whether next ran or was skipped by cancellation, so its result
            // cannot tell the two apart.
            return new Routine().ThenAsync(first, next, cancelToken, scheduler);
        }

        /// <summary>
        /// Passes first's result to next; a null first gives next default(T1).
        /// </summary>
        public static Task<Unit> Then<T1>(this Task<T1> first, Action<T1> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().ThenAsync(first, next, cancelToken, scheduler);
        }

        /// <summary>
        /// Shorthand with no cancellation and no scheduler, so next runs as soon as first succeeds.
        /// </summary>
        public static Task<Unit> Then(this Task first, Action next)
        {
            return new Routine().ThenAsync(first, next, System.Threading.CancellationToken.None, null);
        }

        // Async
        public static Task<Unit> ThenAsync(this Task first, Func<Task> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().ThenAsync(first, next, cancelToken, scheduler);
        }

        /// <summary>
        /// Async shorthand with no cancellation and no scheduler; next's task is awaited before the
        /// returned task completes.
        /// </summary>
        public static Task<Unit> ThenAsync(this Task first, Func<Task> next)
        {
            return new Routine().ThenAsync(first, next, System.Threading.CancellationToken.None, null);
        }

        /// <summary>
        /// The Func&lt;Task&lt;T1&gt;&gt; binds to the Func&lt;Task&gt; overload of
        /// Routine.ThenAsync through delegate covariance. So next's task is awaited but its T1
        /// result is dropped and the caller gets only Unit.Nothing.
        /// </summary>
        public static Task<Unit> Then<T1>(this Task first, Func<Task<T1>> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().ThenAsync(first, next, cancelToken, scheduler);
        }

        /// <summary>
        /// Synchronous mapping of first's result to a T2. On cancellation the result is
        /// default(T2), for example null for a reference type or 0 for int.
        /// </summary>
        [Obsolete]
        public static Task<T2> Then<T1, T2>(this Task<T1> first, Func<T1, T2> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().ThenAsync(first, next, cancelToken, scheduler);
        }

        /// <summary>
        /// next receives first's result and its own task is awaited, so the returned task carries
        /// next's T2.
        /// </summary>
        public static Task<T2> Then<T1, T2>(this Task<T1> first, Func<T1, Task<T2>> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().ThenAsync(first, next, cancelToken, scheduler);
        }

        /// <summary>
        /// Runs next only when predicate returns true after first completes. Otherwise, or on
        /// cancellation, it completes with defaultValue without calling next.
        /// </summary>
        public static Task<T> ThenIf<T>(this Task first, Func<bool> predicate, Func<Task<T>> next, T defaultValue, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().ThenAsync(first, predicate, next, defaultValue, cancelToken, scheduler);
        }

        public static Task<T> ThenIfTrue<T>(this Task<bool> first, Func<Task<T>> next, T defaultValue, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {

            // The identity predicate makes next run only on a true result: if first yields false,
            // the task completes with defaultValue and next is never invoked.
            return new Routine().ThenAsync(first, v => v, next, defaultValue, cancelToken, scheduler);
        }

        public static Task<T> ThenIfFalse<T>(this Task<bool> first, Func<Task<T>> next, T defaultValue, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            // The negated predicate makes next run only when first yields false.
            return new Routine().ThenAsync(first, v => !v, next, defaultValue, cancelToken, scheduler);
        }

        /// <summary>
        /// The predicate receives first's result, while next takes no argument.
        /// </summary>
        public static Task<T2> ThenIf<T1, T2>(this Task<T1> first, Func<T1, bool> predicate, Func<Task<T2>> next, T2 defaultValue, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().ThenAsync(first, predicate, next, defaultValue, cancelToken, scheduler);
        }

        /// <summary>
        /// Passes no error handler, so SelectAsync rethrows every failure instead of turning it
        /// into default(T1).
        /// </summary>
        public static Task<T1> Select<T1>(this Task first, Func<T1> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().SelectAsync(first, next, null, cancelToken, scheduler);
        }

        /// <summary>
        /// first's object result is awaited only for completion and never reaches next.
        /// </summary>
        public static Task<T1> Select<T1>(this Task<object> first, Func<T1> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().SelectAsync(first, next, null, cancelToken, scheduler);
        }

        /// <summary>
        /// TException is inferred as Exception here, so onError sees every failure of first and the
        /// task then completes with onErrorValue, unless cancelToken is already set.
        /// </summary>
        public static Task<T1> Catch<T1>(this Task<T1> first, Action<Exception> onError, T1 onErrorValue, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().CatchAsync(first, onError, onErrorValue, cancelToken, scheduler);
        }

        /// <summary>
        /// The handler's own task supplies the replacement value when first fails.
        /// </summary>
        public static Task<T1> Catch<T1>(this Task<T1> first, Func<Exception, Task<T1>> onError, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
        {
            return new Routine().CatchAsync(first, onError, cancelToken, scheduler);
        }

        /// <summary>
        /// Only failures of type TException, or of a type derived from it, are handled; any other
        /// exception is rethrown unchanged.
        /// </summary>
        public static Task<T1> Catch<T1, TException>(this Task<T1> first, Action<TException> onError, T1 onErrorValue, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
            where TException : Exception
        {
            return new Routine().CatchAsync(first, onError, onErrorValue, cancelToken, scheduler);
        }

        /// <summary>
        /// Async variant: a matching failure is replaced by whatever the handler's task yields.
        /// </summary>
        public static Task<T1> Catch<T1, TException>(this Task<T1> first, Func<TException, Task<T1>> onError, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler = null)
            where TException : Exception
        {
            return new Routine().CatchAsync(first, onError, cancelToken, scheduler);
        }

        /// <summary>
        /// Every exception is logged, swallowed or not. Because the check uses is,
        /// Ignore&lt;OperationCanceledException&gt; also swallows TaskCanceledException, which
        /// derives from it.
        /// </summary>
        public static Task Ignore<TException>(this Task first) where TException : Exception
        {
            return new Routine().IgnoreAsync<TException>(first);
        }

        /// <summary>
        /// finallyAction runs once first completes, faults or is cancelled; if finallyAction
        /// throws, its exception replaces any from first.
        /// </summary>
        public static Task Finally(this Task first, Action finallyAction)
        {
            return new Routine().FinallyAsync(first, finallyAction);
        }

        /// <summary>
        /// Same as the non-generic form, but first's result is passed through when it succeeds.
        /// </summary>
        public static Task<T1> Finally<T1>(this Task<T1> first, Action finallyAction)
        {
            return new Routine().FinallyAsync(first, finallyAction);
        }


        /// <summary>
        /// Calls taskFunc on the thread pool up to retries times, treating a null result as failure
        /// and waiting timeoutSec seconds between attempts. With retries 3 and timeoutSec 5, the
        /// sequence null, null, object means two 5-second waits and returns the object, while three
        /// nulls return null with no wait after the last. With retries 0 or less, the loop never
        /// runs and null is returned.
        /// </summary>
        public static async Task<T> ExecuteTaskWithRetriesAfterTimeout<T>(Func<Task<T>> taskFunc, int retries, int timeoutSec, System.Threading.CancellationToken token, XLog.Logger log)
            where T : class
        {
            T result = null;

            int attempts = 0;

            try
            {
                while (attempts < retries)
                {
                    attempts++;
                    // The token only stops Task.Run from starting work when it is already
                    // cancelled; it is not passed into taskFunc. An exception from taskFunc is not
                    // retried and leaves the loop at once.
                    result = await Task.Run(() => taskFunc(), token);
                    // Stops without waiting after the last attempt, on the first non-null result,
                    // or once cancellation is seen.
                    if (attempts == retries || result != null || token.IsCancellationRequested)
                    {
                        break;
                    }

                    // If the token is cancelled during the wait, Task.Delay throws
                    // TaskCanceledException, which goes to the catch below rather than to the
                    // break that follows.
                    await Task.Delay(TimeSpan.FromSeconds(timeoutSec), token);
                    if (token.IsCancellationRequested)
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logs only the message at Info level, then rethrows with the original stack
                // trace, so the caller still sees the failure, cancellation included.
                log.Info("Task falls with exception " + ex.Message);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Waits for the task to finish whatever the token's state, then throws
        /// OperationCanceledException if the token was cancelled meanwhile. ConfigureAwait(false)
        /// means the check and the caller's continuation need not resume on the captured context.
        /// </summary>
        public static async Task ThrowIfCancelled(this Task task, System.Threading.CancellationToken stopToken)
        {
            await task.ConfigureAwait(false);
            stopToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// A result the task has already produced is discarded when the token is cancelled by the
        /// time the task completes.
        /// </summary>
        public static async Task<T> ThrowIfCancelled<T>(this Task<T> task, System.Threading.CancellationToken stopToken)
        {
            T result = await task.ConfigureAwait(false);
            stopToken.ThrowIfCancellationRequested();
            return result;
        }

        /// <summary>
        /// Holds the shared implementations. It has no instance state, so each extension call
        /// creates a fresh one, and only the static logger is shared.
        /// </summary>
        private class Routine
        {
            private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("TaskExtensions");

            /// <summary>
            /// The checks sit both before and after the scheduler switch because the switch is an
            /// await and cancellation may arrive while it is pending. Either check ends the step
            /// quietly with Unit.Nothing instead of throwing.
            /// </summary>
            public async Task<Unit> ThenAsync(Task first, Action next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    // A null first is treated as already complete, so next runs straight away
                    // unless the token is cancelled.
                    if (first != null)
                        await first;

                    if (cancelToken.IsCancellationRequested)
                        return Unit.Nothing;

                    // Skips the switch when already running on the target scheduler; otherwise
                    // next runs only after awaiting SwitchContext.To for that scheduler.
                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                    if (cancelToken.IsCancellationRequested)
                        return Unit.Nothing;

                    next();
                }
                catch (Exception ex)
                {
                    // Failures of first or next are logged and rethrown. In a chain of several
                    // such steps, the same failure is logged once for every step it passes
                    // through.
                    LogException(ex);
                    throw;
                }

                return Unit.Nothing;
            }

            public async Task<Unit> ThenAsync<T1>(Task<T1> first, Action<T1> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    T1 result = default(T1);

                    if (first != null)
                        result = await first;

                    if (cancelToken.IsCancellationRequested)
                        return Unit.Nothing;

                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);
                    if (cancelToken.IsCancellationRequested)
                        return Unit.Nothing;

                    next(result);
                    result = default(T1);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }

                return Unit.Nothing;
            }

            public async Task<Unit> ThenAsync(Task first, Func<Task> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    if (first != null)
                        await first;
                    if (cancelToken.IsCancellationRequested)
                        return Unit.Nothing;

                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                    if (cancelToken.IsCancellationRequested)
                        return Unit.Nothing;

                    // next's task is awaited, so its failure surfaces through this task and is
                    // logged here.
                    await next();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }

                return Unit.Nothing;
            }

            public async Task<T2> ThenAsync<T1, T2>(Task<T1> first, Func<T1, T2> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    T1 result = default(T1);

                    if (first != null)
                        result = await first;

                    // Cancellation yields default(T2) rather than a fault, so a caller may receive
                    // null or zero as a normal result.
                    if (cancelToken.IsCancellationRequested)
                        return default(T2);

                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);
                    if (cancelToken.IsCancellationRequested)
                        return default(T2);

                    T2 val = next(result);
                    return val;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }

            public async Task<T2> ThenAsync<T1, T2>(Task<T1> first, Func<T1, Task<T2>> next, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    T1 result = default(T1);

                    if (first != null)
                        result = await first;
                    if (cancelToken.IsCancellationRequested)
                        return default(T2);

                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                    if (cancelToken.IsCancellationRequested)
                        return default(T2);

                    return await next(result);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }


            public async Task<T> ThenAsync<T>(Task first, Func<bool> predicate, Func<Task<T>> next, T defaultValue, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    if (first != null)
                        await first;

                    if (cancelToken.IsCancellationRequested)
                        return defaultValue;

                    // Unlike the plain ThenAsync, the predicate is evaluated before the scheduler
                    // switch. It therefore runs wherever execution resumed after first, and only
                    // next runs after the switch.
                    if (!predicate())
                        return defaultValue;

                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                    if (cancelToken.IsCancellationRequested)
                        return defaultValue;

                    return await next();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }

            public async Task<T2> ThenAsync<T1, T2>(Task<T1> first, Func<T1, bool> predicate, Func<Task<T2>> next, T2 defaultValue, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    T1 result = default(T1);

                    if (first != null)
                        result = await first;

                    if (cancelToken.IsCancellationRequested)
                        return defaultValue;

                    // With a null first, the predicate receives default(T1), for example false
                    // when T1 is bool.
                    if (!predicate(result))
                        return defaultValue;

                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                    if (cancelToken.IsCancellationRequested)
                        return defaultValue;

                    return await next();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }


            /// <summary>
            /// When onError is set, a failure is logged, handed to onError and turned into
            /// default(T1) instead of being rethrown. Both Select overloads pass null, so they
            /// rethrow.
            /// </summary>
            public async Task<T1> SelectAsync<T1>(Task first, Func<T1> next, Action<Exception> onError, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    if (first != null)
                        await first;

                    if (cancelToken.IsCancellationRequested)
                        return default(T1);

                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                    if (cancelToken.IsCancellationRequested)
                        return default(T1);

                    return next();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    if (onError != null)
                    {
                        onError(ex);
                        return default(T1);
                    }
                    throw;
                }
            }

            /// <summary>
            /// Same flow as the overload above; first's object result is awaited but ignored.
            /// </summary>
            public async Task<T1> SelectAsync<T1>(Task<object> first, Func<T1> next, Action<Exception> onError, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler)
            {
                try
                {
                    if (first != null)
                        await first;

                    if (cancelToken.IsCancellationRequested)
                        return default(T1);

                    if (scheduler != null && TaskScheduler.Current != scheduler)
                        await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                    if (cancelToken.IsCancellationRequested)
                        return default(T1);

                    return next();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    if (onError != null)
                    {
                        onError(ex);
                        return default(T1);
                    }
                    throw;
                }
            }

            /// <summary>
            /// Only the failure path looks at cancelToken and scheduler: a successful first returns
            /// its result even when cancellation was requested. first has no null check, so a null
            /// first raises NullReferenceException, which this same catch then handles.
            /// </summary>
            public async Task<T1> CatchAsync<T1, TException>(Task<T1> first, Action<TException> onError, T1 onErrorValue,
                System.Threading.CancellationToken cancelToken, TaskScheduler scheduler) where TException : Exception
            {
                try
                {
                    var result = await first;
                    return result;
                }
                catch (Exception ex)
                {
                    LogException(ex);

                    if (onError != null && ex is TException)
                    {
                        // Cancellation at this point returns default(T1), not onErrorValue, and
                        // the handler is skipped.
                        if (cancelToken.IsCancellationRequested)
                            return default(T1);

                        if (scheduler != null && TaskScheduler.Current != scheduler)
                            await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                        if (cancelToken.IsCancellationRequested)
                            return default(T1);

                        // The is check above guarantees this cast succeeds.
                        onError((TException) ex);
                        return onErrorValue;
                    }

                    throw;
                }
            }

            public async Task<T1> CatchAsync<T1, TException>(Task<T1> first, Func<TException, Task<T1>> onError, System.Threading.CancellationToken cancelToken, TaskScheduler scheduler) where TException : Exception
            {
                try
                {
                    var result = await first;
                    return result;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    if (onError != null && ex is TException)
                    {
                        if (cancelToken.IsCancellationRequested)
                            return default(T1);

                        if (scheduler != null && TaskScheduler.Current != scheduler)
                            await SwitchContext.To(scheduler, System.Threading.Tasks.TaskCreationOptions.DenyChildAttach);

                        if (cancelToken.IsCancellationRequested)
                            return default(T1);

                        // If the handler's task faults, that exception escapes from the catch
                        // block without being logged by this method.
                        return await onError((TException)ex);
                    }

                    throw;
                }
            }

            public async Task IgnoreAsync<TException>(Task first) where TException : Exception
            {
                try
                {
                    await first;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    // Returning here completes this task successfully, so callers see no failure
                    // at all.
                    if (ex is TException) return;
                    throw;
                }
            }

            /// <summary>
            /// With no catch, failures of first are neither logged nor changed here; they pass
            /// through after finallyAction runs.
            /// </summary>
            public async Task FinallyAsync(Task first, Action finallyAction)
            {
                try
                {
                    await first;
                }
                finally
                {
                    finallyAction();
                }
            }

            public async Task<T1> FinallyAsync<T1>(Task<T1> first, Action finallyAction)
            {
                try
                {
                    return await first;
                }
                finally
                {
                    finallyAction();
                }
            }

            /// <summary>
            /// The body has no await, so it runs synchronously at the call, before the caller's
            /// rethrow. Being async void, it cannot be awaited.
            /// </summary>
            private async void LogException(Exception e)
            {
                Log.Error("Exception:", e);
            }
        }
    }
}
