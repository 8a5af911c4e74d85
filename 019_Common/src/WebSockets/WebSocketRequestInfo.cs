using System;
using System.Collections.Specialized;

namespace WebSockets
{
    /// <summary>The handshake request as sent: its address and headers (a missing header reads null).</summary>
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
