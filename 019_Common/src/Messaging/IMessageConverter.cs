/*
 * Declares turning a raw message into a ParsedRawMessage, then turning that into a typed payload
 * or, from runtime types, a payload or message object. Messenger calls GetParsedRawMessage once
 * per message and GetPayload once per subscriber.
 */
using System;

namespace Messaging
{
    public interface IMessageConverter<TRawMessage, TRawPayload>
    {
        ParsedRawMessage<TRawMessage, TRawPayload> GetParsedRawMessage(TRawMessage rawMessage);

        object GetMessageObject(ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage, Type payloadType, Type messageOfPayloadType);

        object GetPayloadObject(ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage, Type payloadType);

        TPayload GetPayload<TPayload>(ParsedRawMessage<TRawMessage, TRawPayload> parsedRawMessage);
    }
}
