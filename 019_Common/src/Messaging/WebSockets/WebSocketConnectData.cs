using System;
using System.Collections.Generic;

namespace Messaging.WebSockets
{
    /// <summary>Where to open the WebSocket and the headers of its handshake request.</summary>
    public sealed class WebSocketConnectData
    {
        public WebSocketConnectData(Uri uri, IDictionary<string, string> headers = null)
        {
            Uri = uri;
            Headers = headers ?? new Dictionary<string, string>();
        }

        public Uri Uri { get; }

        public IDictionary<string, string> Headers { get; }
    }
}
