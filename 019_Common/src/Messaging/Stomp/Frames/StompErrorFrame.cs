using System.Collections.Generic;

namespace Messaging.Stomp.Frames
{
    /// <summary>An ERROR frame: the server refuses a frame and closes the connection.</summary>
    public sealed class StompErrorFrame : StompFrame
    {
        public StompErrorFrame(IDictionary<string, string> headers, string body) : base("ERROR", headers, body)
        {
        }

        public string Message => GetHeader("message");

        public string ReceiptId => GetHeader("receipt-id");
    }
}
