/*
 * Exception for server replies that carry an error code, recording the code and the request URI
 * with the message. Without a message, the message states the error code. The message-only
 * constructor leaves ErrorCode at 0 and Uri null.
 */
using System;
using Core;

namespace ApiCommunication.Exceptions
{
    public partial class ApiResponseException : AppException
    {
        public long ErrorCode { get; private set; }

        public string Uri { get; private set; }

        public ApiResponseException(string message) : base(message)
        {
        }

        public ApiResponseException(long errorCode, string uri)
            : base("Server returned following error code: " + errorCode)
        {
            ErrorCode = errorCode;
            Uri = uri;
        }

        public ApiResponseException(string message, long errorCode, string uri) : base(message)
        {
            ErrorCode = errorCode;
            Uri = uri;
        }

        public ApiResponseException(string message, Exception inner, string uri, long errorCode) : base(message, inner)
        {
            ErrorCode = errorCode;
            Uri = uri;
        }
    }
}
