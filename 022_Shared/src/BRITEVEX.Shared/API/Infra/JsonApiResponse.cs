using System;
using ApiCommunication.Exceptions;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;

namespace BRITEVEX.Shared.API.Infra
{
    // The newer lobby server's answer to a JsonApiRequest, in the common server form ({data, service: {errorCode}}).
    // ToUniformResponse reads it as its data or its error code; the codes every call shares (-702: the app must be
    // updated, -16: the server is under maintenance) throw as they do through ApiBase.
    public class JsonApiResponse
    {
        private static readonly CommonServerCommunicator Communicator = new CommonServerCommunicator();

        private readonly IDtoFormatter _dtoFormatter;

        public JsonApiResponse(HttpResponse<string> httpResponse, IDtoFormatter dtoFormatter)
        {
            HttpResponse = httpResponse;
            _dtoFormatter = dtoFormatter;
        }

        public HttpResponse<string> HttpResponse { get; }

        // The answer as the payment calls take it: its data, or its error code as ApiResponseException on EnsureSuccess.
        public global::ApiCommunication.Network.ApiResponse<T> ToApiResponse<T>(global::ApiCommunication.Network.RpcAddress rpcAddress)
        {
            var response = ToUniformResponse<T>();
            return response.IsSuccessful
                ? new global::ApiCommunication.Network.ApiResponse<T>(rpcAddress, HttpResponse, response)
                : new global::ApiCommunication.Network.ApiResponse<T>(rpcAddress, HttpResponse, response, new ApiResponseException(response.ErrorCode, HttpResponse.Request.Uri));
        }

        public global::ApiCommunication.Network.UniformResponse<T> ToUniformResponse<T>()
        {
            var text = HttpResponse.GetResult();
            if (string.IsNullOrEmpty(text))
            {
                return new global::ApiCommunication.Network.UniformResponse<T>(default(T));
            }

            global::ApiCommunication.Network.UniformResponse<T> response;
            try
            {
                response = Communicator.ProcessResponse<T>(t => _dtoFormatter.Deserialize(t, text));
            }
            catch (Exception e) when (!(e is InvalidResponseException))
            {
                response = Communicator.ProcessErrorResponse<T>(t => _dtoFormatter.Deserialize(t, text));
            }

            switch (response.ErrorCode)
            {
                case -702L:
                    throw new ForceUpdateException();
                case -16L:
                    throw new ServerUnderMaintenanceException();
                default:
                    return response;
            }
        }
    }
}
