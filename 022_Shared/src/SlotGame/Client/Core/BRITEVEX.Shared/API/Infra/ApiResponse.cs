/*
 * Holds the outcome of one RPC: its address, the raw HTTP response, the parsed uniform response
 * and possibly a captured failure. GetResult rethrows that failure, while GetResultSafe returns
 * whatever result was stored without checking.
 */
using System;
using System.Runtime.ExceptionServices;
using Core.Http;

namespace ApiCommunication.Network
{
    public class ApiResponse<T>
    {
        private readonly UniformResponse<T> _result;
        private readonly ExceptionDispatchInfo _exceptionInfo;

        public RpcAddress RpcAddress;
        public readonly HttpResponse<string> HttpResponse;

        public ApiResponse(RpcAddress rpcAddress, HttpResponse<string> httpResponse,
            UniformResponse<T> result)
        {
            RpcAddress = rpcAddress;
            HttpResponse = httpResponse;
            _result = result;
        }

        /// <summary>
        /// Keeps both a result and a failure, so GetResultSafe can still return the parsed response
        /// of a failed call. ExceptionDispatchInfo.Capture rejects null, so e must be non-null.
        /// </summary>
        public ApiResponse(RpcAddress rpcAddress, HttpResponse<string> httpResponse,
            UniformResponse<T> result, Exception e)
        {
            RpcAddress = rpcAddress;
            HttpResponse = httpResponse;
            _result = result;
            _exceptionInfo = ExceptionDispatchInfo.Capture(e);
        }

        public ApiResponse(RpcAddress rpcAddress, HttpResponse<string> httpResponse, Exception e)
        {
            RpcAddress = rpcAddress;
            HttpResponse = httpResponse;
            _exceptionInfo = ExceptionDispatchInfo.Capture(e);
        }

        public void EnsureSuccess()
        {
            var exceptionInfo = _exceptionInfo;
            // Throwing through ExceptionDispatchInfo keeps the original stack trace instead of
            // starting a new one here.
            if (exceptionInfo != null)
                exceptionInfo.Throw();
        }

        public UniformResponse<T> GetResult()
        {
            EnsureSuccess();

            return _result;
        }

        /// <summary>
        /// Returns null when the object was built with the exception-only constructor.
        /// </summary>
        public UniformResponse<T> GetResultSafe()
        {
            return _result;
        }
    }
}
