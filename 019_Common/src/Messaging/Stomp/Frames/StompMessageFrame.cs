using System.Collections.Generic;

namespace Messaging.Stomp.Frames
{
    /// <summary>A MESSAGE frame: a message sent to one of the client's subscriptions.</summary>
    public sealed class StompMessageFrame : StompFrame
    {
        public StompMessageFrame(IDictionary<string, string> headers, string body) : base("MESSAGE", headers, body)
        {
        }

        public string Destination => GetHeader("destination");

        public string Subscription => GetHeader("subscription");

        public string MessageId => GetHeader("message-id");

        /// <summary>The id to acknowledge the message with; null when the subscription needs no ACK.</summary>
        public string Ack => GetHeader("ack");
    }
}
