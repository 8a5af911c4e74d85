/*
 * Converts NreShareToken to and from JSON. Reading loads the whole object and finds eventName and
 * evidenceToken ignoring case. It passes the event to ReadEvent, which accepts a number, a name or
 * nothing. Writing always emits both properties, with the event as its integer value, so written
 * output reads back through the integer branch.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.GameNRE.Model.Converters
{
    public class NreSharedTokenConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(NreShareToken);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var json = JObject.Load(reader);
            var evidence = json.GetValue("evidenceToken", StringComparison.OrdinalIgnoreCase);
            return new NreShareToken
            {
                eventName = ReadEvent(json.GetValue("eventName", StringComparison.OrdinalIgnoreCase)),
                evidenceToken = evidence == null || evidence.Type == JTokenType.Null ? null : evidence.Value<string>()
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var token = (NreShareToken)value;
            writer.WriteStartObject();
            writer.WritePropertyName("eventName");
            writer.WriteValue((int)token.eventName);
            writer.WritePropertyName("evidenceToken");
            writer.WriteValue(token.evidenceToken);
            writer.WriteEndObject();
        }

        private static SharingEvent ReadEvent(JToken token)
        {
            // An absent or null eventName falls back to Giftless.
            if (token == null || token.Type == JTokenType.Null)
                return SharingEvent.Giftless;
            if (token.Type == JTokenType.Integer)
                return (SharingEvent)token.Value<int>();
            SharingEvent sharingEvent;
            // Underscores are removed and case is ignored, so "bonus_game" matches BonusGame. A
            // numeric string also parses, and any unmatched text yields Giftless.
            return Enum.TryParse(token.Value<string>().Replace("_", ""), true, out sharingEvent) ? sharingEvent : SharingEvent.Giftless;
        }
    }
}
