/*
 * Gives a controller a single awaitable Result backed by a TaskCompletionSource. Complete, Cancel
 * and Fail use the Try methods, so only the first call settles it; for example, Complete(5)
 * followed by Fail(ex) still yields 5.
 */
using System;
using System.Threading.Tasks;

using Evtero;

using SYDENOR.Common.Logging;

using XLog;

namespace SYDENOR.Common.Controllers.Infra
{
    public abstract class ControllerWithResultBase<T> : ControllerBase
    {
        private readonly TaskCompletionSource<T> _resultSource = new TaskCompletionSource<T>();
        public Task<T> Result => _resultSource.Task;

        protected void Complete(T result)
        {
            _resultSource.TrySetResult(result);
        }

        protected void Complete()
        {
            Complete(default(T));
        }

        protected void Cancel()
        {
            _resultSource.TrySetCanceled();
        }

        protected void Fail(Exception e)
        {
            _resultSource.TrySetException(e);
        }
    }

    public abstract class ControllerWithResultBase : ControllerWithResultBase<Unit>
    {
        /// <summary>
        /// Hides the inherited overload so the non-generic variant completes with Unit.Nothing
        /// rather than default(Unit).
        /// </summary>
        protected new void Complete()
        {
            Complete(Unit.Nothing);
        }
    }
}
