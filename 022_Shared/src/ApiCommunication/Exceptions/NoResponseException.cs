using System;
using Core;
using System.Net;

namespace ApiCommunication.Exceptions
{
    public class NoResponseException : AppException
    {
        public readonly bool IsLocal;
        public readonly HttpStatusCode? StatusCode;

        public NoResponseException(string message) : base(message)
        {
        }

        public NoResponseException(string message, Exception inner, HttpStatusCode? statusCode, bool isLocal) : base(message, inner)
        {
            StatusCode = statusCode;
            IsLocal = isLocal;
        }
    }
}
