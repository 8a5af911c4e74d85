/*
 * Hooks ApiRequestManager calls in order: OnStart, OnExecuted, then either OnProcessed or
 * OnInvalidResponse. Neither of the last two runs when the HTTP call failed.
 */
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using Core.Http;

namespace ApiCommunication.Logger
{
    public interface IApiLogger
    {
        void OnStart(RpcAddress rpcAddress, object request);

        void OnExecuted(HttpResponse<string> response);

        void OnProcessed<T>(RpcAddress rpcAddress, object request, HttpResponse<string> response, UniformResponse<T> apiResponse);

        void OnInvalidResponse(RpcAddress rpcAddress, object request, HttpResponse<string> response, InvalidResponseException ex);
    }
}
