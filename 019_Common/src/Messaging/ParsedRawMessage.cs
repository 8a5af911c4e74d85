/*
 * Immutable result of the first parsing step: message id and type read from a raw message, plus
 * its raw payload and the raw message itself. Messenger keeps and replays these, converting
 * payloads separately for each subscriber.
 */
namespace Messaging
{
    public sealed class ParsedRawMessage<TRawMessage, TRawPayload>
    {
        public ParsedRawMessage(string messageId, string messageType, TRawPayload rawPayload, TRawMessage rawMessage)
        {
            MessageId = messageId;
            MessageType = messageType;
            RawPayload = rawPayload;
            RawMessage = rawMessage;
        }

        public string MessageId { get; }

        public string MessageType { get; }

        public TRawPayload RawPayload { get; }

        public TRawMessage RawMessage { get; }
    }
}
