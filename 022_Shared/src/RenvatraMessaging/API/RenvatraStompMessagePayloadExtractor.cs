using Messaging;
using Messaging.Stomp;
using Newtonsoft.Json;

namespace BRITEVEX.Messaging
{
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
