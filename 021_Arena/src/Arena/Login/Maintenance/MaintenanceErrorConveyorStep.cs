/*
 * A request-pipeline step that retries once after a maintenance error. When a response fails with
 * code -21, it runs the waiter's callback, awaits its Waiter task if set, then calls the request
 * again and returns that second result without checking it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;

namespace BRITEVEX.Arena.Login.Maintenance
{
    public class MaintenanceErrorConveyorStep : IRequestConveyorStep
    {
        public static readonly long[] MaintenanceErrorCodes = { MaintenanceErrorCode };

        private const long MaintenanceErrorCode = -21;
        private readonly MaintenanceErrorHandlerWaiter _maintenanceErrorHandlerWaiter;

        public MaintenanceErrorConveyorStep(MaintenanceErrorHandlerWaiter maintenanceErrorHandlerWaiter)
        {
            _maintenanceErrorHandlerWaiter = maintenanceErrorHandlerWaiter;
        }

        public async Task<ApiResponse<T>> Process<T>(Func<Task<ApiResponse<T>>> func, RequestExecutionParams reqParams)
        {
            ApiResponse<T> response = null;
            try
            {
                response = await func();
                // A failing response surfaces here as an exception for the handlers below.
                response.EnsureSuccess();
                return response;
            }
            catch (ApiResponseException e) when (MaintenanceErrorCodes.Contains(e.ErrorCode))
            {
                _maintenanceErrorHandlerWaiter.OnMaintenanceError();

                // Waiter may be null, and then the retry follows right after the callback.
                if (_maintenanceErrorHandlerWaiter.Waiter != null)
                {
                    await _maintenanceErrorHandlerWaiter.Waiter;
                }

                return await func();
            }
            catch (Exception)
            {
                // Any other failure is swallowed: the response received so far is returned, which
                // is null when func itself threw.
                return response;
            }
        }
    }
}
