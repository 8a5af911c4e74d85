/*
 * Declares pulling the raw payload out of a raw message.
 */
namespace Messaging
{
    public interface IRawMessagePayloadExtractor<TRawMessage, TRawPayload>
    {
        TRawPayload GetRawPayload(TRawMessage rawMessage);
    }
}
