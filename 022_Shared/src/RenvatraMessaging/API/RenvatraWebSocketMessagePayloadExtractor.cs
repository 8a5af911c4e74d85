using Messaging;
using Newtonsoft.Json;
using WebSockets;

namespace BRITEVEX.Messaging
{
    public class RenvatraWebSocketMessagePayloadExtractor : IRawMessagePayloadExtractor<WebSocketMessage, RenvatraJsonMessageDto>
    {
        public RenvatraJsonMessageDto GetRawPayload(WebSocketMessage rawMessage)
        {
            if (!rawMessage.IsTextMessage)
                throw new JsonSerializationException("Binary WebSocket message: no JSON to read");
            return JsonConvert.DeserializeObject<RenvatraJsonMessageDto>(rawMessage.TextPayload);
        }
    }
}
