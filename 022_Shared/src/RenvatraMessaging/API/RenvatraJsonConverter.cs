/*
 * Converts raw messages into typed messages in two stages. GetParsedRawMessage pulls id, type and
 * JSON payload out of the raw message through the injected extractor, then GetMessageObject,
 * GetPayloadObject or GetPayload deserialize that payload token with Json.NET. Errors from
 * extraction and deserialization are rethrown as MessageConvertException, which keeps the original
 * as its inner exception.
 */
using System;
using Messaging;

namespace BRITEVEX.Messaging
{
    public class RenvatraJsonConverter<TRawMessage> : IMessageConverter<TRawMessage, JsonPayload>
    {
        private readonly IRawMessagePayloadExtractor<TRawMessage, RenvatraJsonMessageDto> _rawMessagePayloadExtractor;

        /// <summary>
        /// Reused by every GetMessageObject call instead of allocating a new array, so one
        /// converter must not build messages on several threads at once.
        /// </summary>
        private readonly object[] _messageConstructorArgsCachedArray = new object[3];

        public RenvatraJsonConverter(IRawMessagePayloadExtractor<TRawMessage, RenvatraJsonMessageDto> rawMessagePayloadExtractor)
        {
            _rawMessagePayloadExtractor = rawMessagePayloadExtractor;
        }

        public ParsedRawMessage<TRawMessage, JsonPayload> GetParsedRawMessage(TRawMessage rawMessage)
        {
            try
            {
                var rawPayload = _rawMessagePayloadExtractor.GetRawPayload(rawMessage);
                var payload = new JsonPayload(rawPayload.payload);
                return new ParsedRawMessage<TRawMessage, JsonPayload>(rawPayload.id, rawPayload.type, payload,
                    rawMessage);
            }
            catch (Exception ex)
            {
                // The original exception's message text is carried over, so callers see the
                // extractor's own error.
                throw new MessageConvertException(ex.Message, ex);
            }
        }

        public object GetMessageObject(ParsedRawMessage<TRawMessage, JsonPayload> parsedRawMessage, Type payloadType, Type messageOfPayloadType)
        {
            var payload = GetPayloadObject(parsedRawMessage, payloadType);

            _messageConstructorArgsCachedArray[0] = parsedRawMessage.MessageId;
            _messageConstructorArgsCachedArray[1] = parsedRawMessage.MessageType;
            _messageConstructorArgsCachedArray[2] = payload;

            // messageOfPayloadType needs a public constructor taking message id, message type and
            // payload in that order.
            return Activator.CreateInstance(messageOfPayloadType, _messageConstructorArgsCachedArray);
        }

        public object GetPayloadObject(ParsedRawMessage<TRawMessage, JsonPayload> parsedRawMessage, Type payloadType)
        {
            try
            {
                // Uses Json.NET's default serializer to map the token onto payloadType.
                return parsedRawMessage.RawPayload.Token.ToObject(payloadType);
            }
            catch (Exception ex)
            {
                throw new MessageConvertException(ex.Message, ex);
            }
        }

        public TPayload GetPayload<TPayload>(ParsedRawMessage<TRawMessage, JsonPayload> parsedRawMessage)
        {
            try
            {
                return parsedRawMessage.RawPayload.Token.ToObject<TPayload>();
            }
            catch (Exception ex)
            {
                throw new MessageConvertException(ex.Message, ex);
            }
        }
    }
}
