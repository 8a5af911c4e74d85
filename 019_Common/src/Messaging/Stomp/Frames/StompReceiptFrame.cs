using System.Collections.Generic;

namespace Messaging.Stomp.Frames
{
    /// <summary>A RECEIPT frame: the server has handled the client frame that asked for this receipt.</summary>
    public sealed class StompReceiptFrame : StompFrame
    {
        public StompReceiptFrame(IDictionary<string, string> headers) : base("RECEIPT", headers, null)
        {
        }

        public string ReceiptId => GetHeader("receipt-id");
    }
}
