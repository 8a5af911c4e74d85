using System;

namespace WebSockets
{
    /// <summary>The WebSocket opening handshake failed: while sending the request, or on the server's answer
    /// (then ResponseInfo holds the HTTP status it gave instead of 101).</summary>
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

        /// <summary>Null when no answer came.</summary>
        public WebSocketResponseInfo ResponseInfo { get; }
    }
}
