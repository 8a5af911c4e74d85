/*
 * Exception for a failed WebSocket handshake, recording whether it failed while sending the
 * request or after receiving the response, with the request and response details.
 */
using System;

namespace WebSockets
{
    public sealed class WebSocketHandshakeException : Exception
    {
        public enum When
        {
            RequestSending,
            ResponseReceived
        }

        public WebSocketHandshakeException(string message, When occuredOn, WebSocketRequestInfo request,
            WebSocketResponseInfo responseInfo, Exception innerException)
            : base(message, innerException)
        {
            OccuredOn = occuredOn;
            Request = request;
            ResponseInfo = responseInfo;
        }

        public When OccuredOn { get; }

        public WebSocketRequestInfo Request { get; }

        public WebSocketResponseInfo ResponseInfo { get; }
    }
}
