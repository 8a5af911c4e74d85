/*
 * Immutable record of a WebSocket request's URI and headers, carried by
 * WebSocketHandshakeException.
 */
using System;
using System.Collections.Specialized;

namespace WebSockets
{
    public sealed class WebSocketRequestInfo
    {
        public WebSocketRequestInfo(Uri uri, NameValueCollection headers)
        {
            Uri = uri;
            Headers = headers;
        }

        public Uri Uri { get; }

        public NameValueCollection Headers { get; }
    }
}
