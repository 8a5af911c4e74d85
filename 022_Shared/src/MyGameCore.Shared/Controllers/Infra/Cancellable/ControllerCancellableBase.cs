/*
 * Runs a controller's start work through a shared ControllerCancellableCore. An
 * OperationCanceledException then leads to a warning and the OnCancelled hook, and any other
 * exception leads to the OnException hook, instead of escaping the sealed OnStart. Subclasses put
 * their start logic in OnCancellableStart and can wrap later async steps with CancelableCall to
 * get the same handling.
 */
using System;
using System.Threading.Tasks;

using XLog;

namespace SYDENOR.Common.Controllers.Infra.Cancellable
{
    public abstract class ControllerCancellableBase : ControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ControllerCancellableBase));

        private readonly ControllerCancellableCore _core;

        protected ControllerCancellableBase()
        {
            // Passes the private logging wrapper rather than OnCancelled itself, so every
            // cancellation is logged before the overridable hook runs.
            _core = new ControllerCancellableCore(OnCancelledInternal, OnException);
        }

        protected sealed override async void OnStart()
        {
            await _core.CancelableCall(OnCancellableStart);
        }

        protected abstract Task OnCancellableStart();

        protected Task CancelableCall(Func<Task> asyncFunc)
        {
            return _core.CancelableCall(asyncFunc);
        }

        protected Task<T> CancelableCall<T>(Func<Task<T>> asyncFunc)
        {
            return _core.CancelableCall(asyncFunc);
        }

        private Task OnCancelledInternal()
        {
            Log.Warn($"{this}'s work was cancelled.");
            return OnCancelled();
        }

        protected virtual Task OnCancelled()
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnException(Exception ex)
        {
            Log.Error($"Fail during {this}'s work.", ex);
            return Task.CompletedTask;
        }
    }
}
