using Messaging;
using Messaging.Stomp;
using Newtonsoft.Json;

namespace BRITEVEX.Messaging
{
    /// <summary>Reads the Renvatra JSON message (id, type, payload) from a STOMP frame's body.</summary>
    public class RenvatraStompMessagePayloadExtractor : IRawMessagePayloadExtractor<StompMessage, RenvatraJsonMessageDto>
    {
        public RenvatraJsonMessageDto GetRawPayload(StompMessage rawMessage)
        {
            var body = rawMessage.Frame.Body;
            if (string.IsNullOrEmpty(body))
                throw new JsonSerializationException("STOMP " + rawMessage.Frame.Command + " frame without a body");
            return JsonConvert.DeserializeObject<RenvatraJsonMessageDto>(body);
        }
    }
}
