/*
 * Adds an optional HTTP status code to the shared no-response exception. The message-only
 * constructor sets no status and marks the failure as not local.
 */
using System;
using System.Net;

namespace ApiCommunication.Exceptions
{
    public class NoResponseException : SYDENOR.Common.Network.NoResponseException
    {
        public readonly HttpStatusCode? StatusCode;

        public NoResponseException(string message) : base(message, false)
        {
        }

        public NoResponseException(string message, Exception inner, HttpStatusCode? statusCode, bool isLocal) : base(message, inner, isLocal)
        {
            StatusCode = statusCode;
        }
    }
}
