using System.Collections.Generic;

namespace Messaging.Stomp.Frames
{
    /// <summary>The server's CONNECTED answer to CONNECT.</summary>
    public sealed class StompConnectedFrame : StompFrame
    {
        public StompConnectedFrame(IDictionary<string, string> headers) : base("CONNECTED", headers, null)
        {
        }

        public string Version => GetHeader("version");
    }
}
