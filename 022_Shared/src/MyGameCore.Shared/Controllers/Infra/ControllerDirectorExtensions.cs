/*
 * Extension methods that await a controller's result task and pass the result to a follow-up
 * delegate. The overloads differ only in how many extra arguments they forward to that delegate.
 * The controller's StopToken is checked before waiting, after waiting and when an exception
 * occurs. Once a stop is requested, processing is skipped and errors are dropped without logging.
 * Otherwise errors are logged and rethrown.
 */
using System;
using System.Threading.Tasks;

using SYDENOR.Common.Logging;

using XLog;

namespace SYDENOR.Common.Controllers.Infra
{
    public static class ControllerDirectorExtensions
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ControllerDirectorExtensions));

        /// <summary>
        /// Because the method is async void, callers cannot await it. An exception rethrown here is
        /// raised on the captured synchronization context rather than returned to the caller.
        /// </summary>
        public static async void WaitForResult<TResult>(this IControllerBase controller, Task<TResult> controllerResultTask, Func<TResult, Task> processTaskFunc)
        {
            try
            {
                if (controller.StopToken.IsCancellationRequested)
                    return;

                var result = await controllerResultTask;

                // Covers a stop requested while controllerResultTask was still pending, so the
                // delegate never runs for a controller that has stopped.
                if (controller.StopToken.IsCancellationRequested)
                    return;

                await processTaskFunc(result);
            }
            catch (Exception e)
            {
                // Exceptions that arrive after a stop, including cancellation of the awaited task,
                // are swallowed without logging.
                if (controller.StopToken.IsCancellationRequested)
                    return;

                Log.Error(LogCategory.Application, $"Error during controller navigation in {controller.GetType().Name}", e);
                throw;
            }
        }

        public static async void WaitForResult<TResult, T>(this IControllerBase controller, Task<TResult> controllerResultTask, T arg, Func<TResult, T, Task> processTaskFunc)
        {
            try
            {
                if (controller.StopToken.IsCancellationRequested)
                    return;

                var result = await controllerResultTask;

                if (controller.StopToken.IsCancellationRequested)
                    return;

                await processTaskFunc(result, arg);
            }
            catch (Exception e)
            {
                if (controller.StopToken.IsCancellationRequested)
                    return;

                Log.Error(LogCategory.Application, $"Error during controller navigation in {controller.GetType().Name}", e);
                throw;
            }
        }

        public static async void WaitForResult<TResult, T1, T2>(this IControllerBase controller, Task<TResult> controllerResultTask, T1 arg1, T2 arg2, Func<TResult, T1, T2, Task> processTaskFunc, Logger logger = null)
        {
            try
            {
                if (controller.StopToken.IsCancellationRequested)
                    return;

                var result = await controllerResultTask;

                if (controller.StopToken.IsCancellationRequested)
                    return;

                await processTaskFunc(result, arg1, arg2);
            }
            catch (Exception e)
            {
                if (controller.StopToken.IsCancellationRequested)
                    return;

                Log.Error(LogCategory.Application, $"Error during controller navigation in {controller.GetType().Name}", e);
                throw;
            }
        }
    }
}
