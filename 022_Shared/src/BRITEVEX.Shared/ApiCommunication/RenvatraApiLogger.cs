/*
 * Implements IApiLogger by delegating every callback to a DefaultApiLogger it creates itself. The
 * only added step is in OnExecuted, which first stores the raw response in the static
 * HttpResponseHolder so the latest responses can be read back as text.
 */
using ApiCommunication.Logger;
using ApiCommunication.Network;
using Core.Http;
using ApiCommunication.Exceptions;

namespace BRITEVEX.Shared.ApiCommunication
{
    public class RenvatraApiLogger : IApiLogger
    {
        private readonly IApiLogger _apiLoggerImplementation = new DefaultApiLogger();

        public void OnStart(RpcAddress rpcAddress, object request)
        {
            _apiLoggerImplementation.OnStart(rpcAddress, request);
        }

        public void OnExecuted(HttpResponse<string> response)
        {
            // The response is stored before delegating, so the holder keeps it even if the default
            // logger throws.
            HttpResponseHolder.HoldResponse(response);
            _apiLoggerImplementation.OnExecuted(response);
        }

        public void OnProcessed<T>(RpcAddress rpcAddress, object request, HttpResponse<string> response, UniformResponse<T> apiResponse)
        {
            _apiLoggerImplementation.OnProcessed(rpcAddress, request, response, apiResponse);
        }

        public void OnInvalidResponse(RpcAddress rpcAddress, object request, HttpResponse<string> response, InvalidResponseException ex)
        {
            _apiLoggerImplementation.OnInvalidResponse(rpcAddress, request, response, ex);
        }
    }
}
