/*
 * ERROR frame that keeps its body; Message and ReceiptId read the message and receipt-id headers,
 * null when absent.
 */
using System.Collections.Generic;

namespace Messaging.Stomp.Frames
{
    public sealed class StompErrorFrame : StompFrame
    {
        public StompErrorFrame(IDictionary<string, string> headers, string body) : base("ERROR", headers, body)
        {
        }

        public string Message => GetHeader("message");

        public string ReceiptId => GetHeader("receipt-id");
    }
}
