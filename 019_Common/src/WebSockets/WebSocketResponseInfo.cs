using System.Net;

namespace WebSockets
{
    /// <summary>The server's answer to a failed handshake.</summary>
    public sealed class WebSocketResponseInfo
    {
        public WebSocketResponseInfo(HttpStatusCode statusCode)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
