/*
 * Parses the HTTP body as JSON once, at construction, and converts it into UniformResponse or
 * ApiResponse through one shared CommonServerCommunicator. Dates are kept as strings during
 * parsing. Two error codes become exceptions instead of return values: -702 raises
 * ForceUpdateException and -16 raises ServerUnderMaintenanceException.
 */
using System;
using System.IO;
using ApiCommunication.Exceptions;
using Core.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Dal.Communicators;

namespace BRITEVEX.Shared.API.Infra
{
    public class JsonApiResponse
    {
        private static readonly CommonServerCommunicator Communicator = new CommonServerCommunicator();

        private readonly JToken _json;

        public JsonApiResponse(HttpResponse<string> httpResponse)
        {
            HttpResponse = httpResponse;
            var text = httpResponse.GetResult();
            // A null or empty body leaves _json null, and ToUniformResponse then returns
            // default(T) without checking error codes.
            if (!string.IsNullOrEmpty(text))
            {
                _json = JToken.ReadFrom(new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None });
            }
        }

        public HttpResponse<string> HttpResponse { get; }

        public global::ApiCommunication.Network.ApiResponse<T> ToApiResponse<T>(global::ApiCommunication.Network.RpcAddress rpcAddress)
        {
            var response = ToUniformResponse<T>();
            // An unsuccessful response carries an ApiResponseException built from its error code
            // and the request URI; the exception is attached, not thrown.
            return response.IsSuccessful
                ? new global::ApiCommunication.Network.ApiResponse<T>(rpcAddress, HttpResponse, response)
                : new global::ApiCommunication.Network.ApiResponse<T>(rpcAddress, HttpResponse, response, new ApiResponseException(response.ErrorCode, HttpResponse.Request.Uri));
        }

        public global::ApiCommunication.Network.UniformResponse<T> ToUniformResponse<T>()
        {
            if (_json == null)
            {
                return new global::ApiCommunication.Network.UniformResponse<T>(default(T));
            }

            global::ApiCommunication.Network.UniformResponse<T> response;
            try
            {
                response = Communicator.ProcessResponse<T>(t => _json.ToObject(t));
            }
            catch (Exception e) when (!(e is InvalidResponseException))
            {
                // Reached when normal processing throws anything other than
                // InvalidResponseException; the same JSON is then read as an error payload.
                // InvalidResponseException itself propagates.
                response = Communicator.ProcessErrorResponse<T>(t => _json.ToObject(t));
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
