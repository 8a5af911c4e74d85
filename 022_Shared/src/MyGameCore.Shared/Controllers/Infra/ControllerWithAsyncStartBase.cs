/*
 * Lets subclasses write start logic as an async method. OnStart launches OnStartAsync without
 * awaiting it, and any exception it throws faults the Result task through Fail instead of
 * escaping.
 */
using System;
using System.Threading.Tasks;

using Evtero;

namespace SYDENOR.Common.Controllers.Infra
{
    public abstract class ControllerWithAsyncStartBase<T> : ControllerWithResultBase<T>
    {
        protected override void OnStart()
        {
            OnStartAsyncWithHandleException();
        }

        protected abstract Task OnStartAsync();

        private async Task OnStartAsyncWithHandleException()
        {
            try
            {
                await OnStartAsync();
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }
    }

    public abstract class ControllerWithAsyncStartBase : ControllerWithAsyncStartBase<Unit>
    {
    }
}
