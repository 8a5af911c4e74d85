/*
 * Builds a PrizePoolInfoDto from JSON by loading the whole object into a JObject and reading three
 * named properties. PrizePoolInfoDto points to this converter through its attribute, so every
 * prize pool entry is read here.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.PersonalJackpots.API.Data;

namespace BRITEVEX.PersonalJackpots.API.Converters
{
    public class PrizePoolInfoDtoConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(PrizePoolInfoDto);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The whole object is buffered first, so properties can appear in any order.
            JObject jo = JObject.Load(reader);

            PrizePoolInfoDto data = new PrizePoolInfoDto()
            {
                expKey = jo.Value<string>("expKey"),
                prizePoolType = jo.Value<string>("prizePoolType"),
                value = new PersonalJackpotsType(jo.Value<long?>("value"))
            };

            return data;
        }
        
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
