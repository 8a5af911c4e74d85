/*
 * Application exception for a failed request that carries the request URI and, when the caller has
 * one, the HTTP status code.
 */
using System;
using System.Net;

namespace Core
{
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
