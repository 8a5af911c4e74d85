/*
 * Entry points for sending a request through conveyor steps, given a factory for the request
 * object rather than the object itself. MakeRequest returns only the data and MakeRequestSafe
 * returns the whole parsed response. MakeRawRequest returns the ApiResponse, with control over
 * error codes and success checking.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra.Conveyor
{
    public interface IRequestConveyor
    {
        Task<T> MakeRequest<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory, RequestExecutionParams reqParams = null,
            Func<object, string> createQuery = null, string contentType = RequestContentType.Encoded) where T : class;

        Task<UniformResponse<T>> MakeRequestSafe<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory,
            RequestExecutionParams reqParams, params long[] allowedErrorCodes) where T : class;

        Task<UniformResponse<T>> MakeRequestSafe<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory,
            RequestExecutionParams reqParams, Func<object, string> createQuery = null,
            string mediaType = RequestContentType.Encoded, long[] allowedErrorCodes = null) where T : class;

        Task<ApiResponse<T>> MakeRawRequest<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory,
            RequestExecutionParams reqParams, bool ignoreErrorCodes, Func<object, string> createQuery = null,
            string mediaType = RequestContentType.Encoded, bool ensureResponseSuccess = true) where T : class;

        /// <summary>
        /// Default interface body, reachable through the interface: no ignored error codes, no
        /// query function, the encoded media type, and success is enforced.
        /// </summary>
        Task<ApiResponse<T>> MakeRawRequest<T>(RpcAddress rpcAddress, Func<object> requestDtoFactory,
            RequestExecutionParams reqParams) where T : class
        {
            return MakeRawRequest<T>(rpcAddress, requestDtoFactory, reqParams, false);
        }
    }
}
