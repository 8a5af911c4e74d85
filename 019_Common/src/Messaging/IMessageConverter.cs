using System;

namespace Messaging
{
    /// <summary>Reads a raw message's id, type and payload, and turns the payload into the subscriber's type.
    /// Throws <see cref="MessageConvertException"/> when it cannot.</summary>
    public interface IMessageConverter<TRawMessage, TRawPayload>
    {
        ParsedRawMessage<TRawMessage, TRawPayload> GetParsedRawMessage(TRawMessage rawMessage);

        object GetMessageObject(ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage, Type payloadType, Type messageOfPayloadType);

        object GetPayloadObject(ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage, Type payloadType);

        TPayload GetPayload<TPayload>(ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage);
    }
}
