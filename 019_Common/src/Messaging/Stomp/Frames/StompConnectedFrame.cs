/*
 * CONNECTED frame with no body; Version reads the version header, null when absent.
 */
using System.Collections.Generic;

namespace Messaging.Stomp.Frames
{
    public sealed class StompConnectedFrame : StompFrame
    {
        public StompConnectedFrame(IDictionary<string, string> headers) : base("CONNECTED", headers, null)
        {
        }

        public string Version => GetHeader("version");
    }
}
