/*
 * Receipt frame built from the given headers with no body, exposing the receipt-id header as
 * ReceiptId.
 */
using System.Collections.Generic;

namespace Messaging.Stomp.Frames
{
    public sealed class StompReceiptFrame : StompFrame
    {
        public StompReceiptFrame(IDictionary<string, string> headers) : base("RECEIPT", headers, null)
        {
        }

        public string ReceiptId => GetHeader("receipt-id");
    }
}
