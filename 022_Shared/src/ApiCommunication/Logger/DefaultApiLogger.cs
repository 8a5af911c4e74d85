using System;
using System.Diagnostics;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using Core.Http;

namespace ApiCommunication.Logger
{
    public class DefaultApiLogger : IApiLogger
    {
        public void OnStart(RpcAddress rpcAddress, object request)
        {
            Trace.TraceInformation($"API request to [{rpcAddress} - {request?.GetType().Name}]");
        }

        public void OnExecuted(HttpResponse<string> response)
        {
            if (!response.IsSuccessful)
                Trace.TraceWarning($"HTTP request failed{Environment.NewLine}{response}");
        }

        public void OnProcessed<T>(RpcAddress rpcAddress, object request, HttpResponse<string> response, UniformResponse<T> apiResponse)
        {
            if (apiResponse.IsSuccessful)
                Trace.TraceInformation($"API response from [{rpcAddress}]. OK in {response.ResponseTime}ms");
            else
                Trace.TraceError($"API response from [{rpcAddress}]. FAIL, error code {apiResponse.ErrorCode}");
        }

        public void OnInvalidResponse(RpcAddress rpcAddress, object request, HttpResponse<string> response, InvalidResponseException ex)
        {
            Trace.TraceError($"Broken API response from [{rpcAddress}]: {ex.Message}{Environment.NewLine}{response}");
        }
    }
}
