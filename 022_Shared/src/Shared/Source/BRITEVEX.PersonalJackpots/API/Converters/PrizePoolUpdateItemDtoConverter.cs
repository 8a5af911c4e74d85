/*
 * Newtonsoft.Json converter that reads a PrizePoolUpdateItemDto's id and amount from a JSON
 * object; WriteJson has an empty body.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.PersonalJackpots.API.Data;
using System;

namespace BRITEVEX.PersonalJackpots.API.Converters
{
    public class PrizePoolUpdateItemDtoConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, [NotNull] object value, JsonSerializer serializer)
        {
        }

        /// <summary>
        /// The amount is read as a long and wrapped in PersonalJackpotsType; any other keys in the
        /// object are ignored.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);

            return new PrizePoolUpdateItemDto
            {
                id = jObject.Value<string>("id"),
                amount = new PersonalJackpotsType(jObject.Value<long>("amount")),
            };
        }

        /// <summary>
        /// Matches the exact PrizePoolUpdateItemDto type only, not subclasses.
        /// </summary>
        public override bool CanConvert([NotNull] Type objectType)
            => objectType == typeof(PrizePoolUpdateItemDto);
    }
}
