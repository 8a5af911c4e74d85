using System;
using System.Net;

namespace Core
{
    /// <summary>
    /// A request that got no usable answer: keeps the requested address and the HTTP status (none when no answer came),
    /// so that callers can report them and decide on a reconnection.
    /// </summary>
    public class NetworkException : AppException
    {
        public NetworkException(string message, Exception innerException, string requestUri, HttpStatusCode? statusCode)
            : base(message, innerException)
        {
            RequestUri = requestUri;
            StatusCode = statusCode;
        }

        public string RequestUri { get; }

        public HttpStatusCode? StatusCode { get; }
    }
}
