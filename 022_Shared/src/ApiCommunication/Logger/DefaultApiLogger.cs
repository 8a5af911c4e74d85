/*
 * Writes each ApiRequestManager stage to a logger named ApiRequestManager. It logs info when a
 * call starts and a warning only for failed HTTP. After parsing it logs info or error depending on
 * the result, and for an unparseable body it logs an error with the full response.
 */
using System;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using Core.Http;
using XLog;

namespace ApiCommunication.Logger
{
    public class DefaultApiLogger : IApiLogger
    {
        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("ApiRequestManager");

        public void OnStart(RpcAddress rpcAddress, object request)
        {
            // A null request prints an empty type name, and the address shows as communicator name
            // and method.
            Log.Info($"API request to [{rpcAddress} - {request?.GetType().Name}]");
        }

        public void OnExecuted(HttpResponse<string> response)
        {
            if (!response.IsSuccessful)
                Log.Warn($"HTTP request failed{Environment.NewLine}{response}");
        }

        public void OnProcessed<T>(RpcAddress rpcAddress, object request, HttpResponse<string> response, UniformResponse<T> apiResponse)
        {
            if (apiResponse.IsSuccessful)
                Log.Info($"API response from [{rpcAddress}]. OK in {response.ResponseTime}ms");
            else
                Log.Error($"API response from [{rpcAddress}]. FAIL, error code {apiResponse.ErrorCode}");
        }

        public void OnInvalidResponse(RpcAddress rpcAddress, object request, HttpResponse<string> response, InvalidResponseException ex)
        {
            Log.Error($"Broken API response from [{rpcAddress}]: {ex.Message}{Environment.NewLine}{response}");
        }
    }
}
