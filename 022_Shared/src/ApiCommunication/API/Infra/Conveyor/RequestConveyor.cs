/*
 * Sends requests through IApiRequestManager, wrapped in a chain of steps. Every public method
 * funnels into Execute, differing only in the error code handling passed and what is returned:
 * data, parsed response or raw ApiResponse. Execute builds the innermost call, wraps it with each
 * step and starts the chain, and the steps decide how often the innermost call runs.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra.Conveyor
{
    public class RequestConveyor : IRequestConveyor
    {
        private readonly IApiRequestManager _apiRequestManager;

        /// <summary>
        /// Settable after construction; an empty or null array means the manager is called once
        /// directly.
        /// </summary>
        public IRequestConveyorStep[] Steps { get; set; } = new IRequestConveyorStep[0];

        public RequestConveyor(IApiRequestManager apiRequestManager)
        {
            _apiRequestManager = apiRequestManager;
        }

        public async Task<T> MakeRequest<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory, RequestExecutionParams reqParams,
            Func<object, string> createQuery = null, string contentType = RequestContentType.Encoded) where T : class
        {
            var response = await Execute<T>(rpcAddress, requestDtoFactory, reqParams, false, null, createQuery, contentType).ConfigureAwait(false);
            return response.GetResult().Data;
        }

        public Task<UniformResponse<T>> MakeRequestSafe<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory,
            RequestExecutionParams reqParams, params long[] allowedErrorCodes) where T : class
        {
            return MakeRequestSafe<T>(rpcAddress, requestDtoFactory, reqParams, null, RequestContentType.Encoded, allowedErrorCodes);
        }

        public async Task<UniformResponse<T>> MakeRequestSafe<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory,
            RequestExecutionParams reqParams, Func<object, string> createQuery = null,
            string mediaType = RequestContentType.Encoded, long[] allowedErrorCodes = null) where T : class
        {
            var response = await Execute<T>(rpcAddress, requestDtoFactory, reqParams, false, allowedErrorCodes, createQuery, mediaType).ConfigureAwait(false);
            return response.GetResult();
        }

        public async Task<ApiResponse<T>> MakeRawRequest<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory,
            RequestExecutionParams reqParams, bool ignoreErrorCodes, Func<object, string> createQuery = null,
            string mediaType = RequestContentType.Encoded, bool ensureResponseSuccess = true) where T : class
        {
            var response = await Execute<T>(rpcAddress, requestDtoFactory, reqParams, ignoreErrorCodes, null, createQuery, mediaType).ConfigureAwait(false);
            // With ensureResponseSuccess false, a failed response reaches the caller for
            // inspection instead of going through EnsureSuccess here.
            if (ensureResponseSuccess)
                response.EnsureSuccess();
            return response;
        }

        private Task<ApiResponse<T>> Execute<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory, RequestExecutionParams reqParams,
            bool ignoreErrorCodes, long[] allowedErrorCodes, Func<object, string> createQuery, string mediaType)
        {
            // A null reqParams becomes default parameters, so steps can read Retryable without a
            // null check.
            reqParams = reqParams ?? new RequestExecutionParams();
            // The factory is invoked inside the call, so each repeated call by a step builds a
            // fresh request object.
            Func<Task<ApiResponse<T>>> call = () => _apiRequestManager.MakeRequest<T>(
                rpcAddress, requestDtoFactory?.Invoke(), ignoreErrorCodes, allowedErrorCodes ?? new long[0], createQuery, mediaType);

            var steps = Steps ?? new IRequestConveyorStep[0];
            // Wrapping from the last step backwards makes Steps[0] the outermost: with Steps [A,
            // B], the chain is A around B around the manager call.
            for (var i = steps.Length - 1; i >= 0; i--)
            {
                // Per-iteration locals give each closure its own step and next; otherwise every
                // closure would share the final values.
                var step = steps[i];
                var next = call;
                call = () => step.Process(next, reqParams);
            }
            return call();
        }
    }
}
