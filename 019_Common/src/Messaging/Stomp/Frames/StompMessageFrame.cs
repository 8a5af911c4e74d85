/*
 * MESSAGE frame with a body; its properties read the destination, subscription, message-id and ack
 * headers, each null when absent. In STOMP 1.2 the ack value is the id that StompFrame.Ack takes
 * to acknowledge this message.
 */
using System.Collections.Generic;

namespace Messaging.Stomp.Frames
{
    public sealed class StompMessageFrame : StompFrame
    {
        public StompMessageFrame(IDictionary<string, string> headers, string body) : base("MESSAGE", headers, body)
        {
        }

        public string Destination => GetHeader("destination");

        public string Subscription => GetHeader("subscription");

        public string MessageId => GetHeader("message-id");

        public string Ack => GetHeader("ack");
    }
}
