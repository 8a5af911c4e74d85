/*
 * Wraps asynchronous controller work so that cancellation and failure become awaited callbacks
 * instead of propagating. ControllerCancellableCore catches OperationCanceledException and any
 * other exception from the given delegate and awaits the matching callback. It also guards the
 * exception callback with a catch of its own. ControllerCancellableWithResultBase<T> runs its
 * start work inside the core and afterwards completes Result with default(T) if the subclass left
 * it open.
 */
using System;
using System.Threading.Tasks;

using Evtero;

using XLog;

namespace SYDENOR.Common.Controllers.Infra.Cancellable
{
    class ControllerCancellableCore
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ControllerCancellableCore));

        private readonly Func<Task> _onCancelled;
        private readonly Func<Exception, Task> _onException;

        public ControllerCancellableCore(Func<Task> onCancelled, Func<Exception, Task> onException)
        {
            _onCancelled = onCancelled;
            _onException = onException;
        }

        internal async Task CancelableCall(Func<Task> asyncFunc)
        {
            // OperationCanceledException is caught before the general Exception clause, so
            // cancellations go to the cancel callback and never to the exception callback; this
            // includes TaskCanceledException, which derives from it.
            try
            {
                await asyncFunc();
            }
            catch (OperationCanceledException)
            {
                await _onCancelled();
            }
            catch (Exception ex)
            {
                await OnExceptionInternal(ex);
            }
        }

        internal async Task<T> CancelableCall<T>(Func<Task<T>> asyncFunc)
        {
            try
            {
                return await asyncFunc();
            }
            catch (OperationCanceledException)
            {
                await _onCancelled();
            }
            catch (Exception ex)
            {
                await OnExceptionInternal(ex);
            }

            // Reached only after a caught cancellation or failure. Callers then receive
            // default(T), such as 0 for int or null for a reference type, instead of an exception.
            return default(T);
        }

        /// <summary>
        /// Keeps an OnException override that throws from escaping CancelableCall; its error is
        /// only logged.
        /// </summary>
        private async Task OnExceptionInternal(Exception ex)
        {
            try
            {
                await _onException(ex);
            }
            catch (Exception e)
            {
                Log.Error("Fail during exception override.", e);
            }
        }
    }

    public abstract class ControllerCancellableWithResultBase<T> : ControllerWithResultBase<T>
    {
        private readonly ControllerCancellableCore _core;

        protected ControllerCancellableWithResultBase()
        {
            _core = new ControllerCancellableCore(OnCancelledInternal, OnException);
        }

        protected sealed override async void OnStart()
        {
            await _core.CancelableCall(OnCancellableStart);

            // Makes Result finish even when the start work was cancelled, failed, or returned
            // without completing. Complete uses TrySetResult, so an earlier Complete, Cancel or
            // Fail by the subclass is kept.
            if (!Result.IsCompleted)
            {
                Complete(default(T));
            }
        }

        protected abstract Task OnCancellableStart();

        protected Task CancelableCall(Func<Task> asyncFunc)
        {
            return _core.CancelableCall(asyncFunc);
        }

        protected Task<T0> CancelableCall<T0>(Func<Task<T0>> asyncFunc)
        {
            return _core.CancelableCall(asyncFunc);
        }

        private Task OnCancelledInternal()
        {
            // The logger lives on the non-generic subclass, so all closed generic types share one
            // instance.
            ControllerCancellableWithResultBase.Log.Warn($"{this}'s work was cancelled.");
            return OnCancelled();
        }

        protected virtual Task OnCancelled()
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnException(Exception ex)
        {
            ControllerCancellableWithResultBase.Log.Error($"Fail during {this}'s work.", ex);
            return Task.CompletedTask;
        }
    }

    public abstract class ControllerCancellableWithResultBase : ControllerCancellableWithResultBase<Unit>
    {
        internal static readonly Logger Log = LogManager.Default.GetLogger(nameof(ControllerCancellableWithResultBase));
    }
}
