/*
 * Immutable holder of the HTTP status code a WebSocket handshake received.
 */
using System.Net;

namespace WebSockets
{
    public sealed class WebSocketResponseInfo
    {
        public WebSocketResponseInfo(HttpStatusCode statusCode)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
