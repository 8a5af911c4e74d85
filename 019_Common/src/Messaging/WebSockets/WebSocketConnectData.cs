/*
 * Connect inputs for a WebSocket: the target URI and request headers, with null headers replaced
 * by an empty dictionary.
 */
using System;
using System.Collections.Generic;

namespace Messaging.WebSockets
{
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
