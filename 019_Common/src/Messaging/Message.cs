/*
 * Immutable typed message given to subscribers: identifier, type string and converted payload, all
 * set in the constructor.
 */
namespace Messaging
{
    public class Message<TPayload>
    {
        public Message(string messageId, string messageType, TPayload payload)
        {
            MessageId = messageId;
            MessageType = messageType;
            Payload = payload;
        }

        public string MessageId { get; }

        public string MessageType { get; }

        public TPayload Payload { get; }
    }
}
