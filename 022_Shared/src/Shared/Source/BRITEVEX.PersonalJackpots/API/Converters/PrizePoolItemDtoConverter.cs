/*
 * Newtonsoft.Json converter that builds a PrizePoolItemDto by reading each key of a JSON object by
 * hand; writing is an empty method.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.PersonalJackpots.API.Data;
using System;

namespace BRITEVEX.PersonalJackpots.API.Converters
{
    public class PrizePoolItemDtoConverter : JsonConverter
    {
        /// <summary>
        /// Has an empty body, so nothing is written for the value.
        /// </summary>
        public override void WriteJson(JsonWriter writer, [NotNull] object value, JsonSerializer serializer)
        {
        }

        /// <summary>
        /// Loads the whole object first, then reads keys one by one. prizePool and prizePoolData
        /// become null only when their key is absent, and a present but null prizePool still
        /// reaches the PersonalJackpotsType constructor. prizePoolData is turned back into text and
        /// deserialized as an array with PrizePoolInfoDtoConverter supplied.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);

            return new PrizePoolItemDto
            {
                prizePoolType = jObject.Value<string>("prizePoolType"),
                expression = jObject.Value<string>("expression"),
                prizePool = jObject.ContainsKey("prizePool") ? new PersonalJackpotsType(jObject.Value<long?>("prizePool")) : null,
                totalBet = new PersonalJackpotsType(jObject.Value<long>("totalBet")),
                multiplier = new PersonalJackpotsType(jObject.Value<long>("multiplier")),
                prizePoolData = jObject.ContainsKey("prizePoolData")
                    ? JsonConvert.DeserializeObject<PrizePoolInfoDto[]>(jObject["prizePoolData"].ToString(), new PrizePoolInfoDtoConverter())
                    : null,
            };
        }

        /// <summary>
        /// Applies only to the exact PrizePoolItemDto type, not to subclasses.
        /// </summary>
        public override bool CanConvert([NotNull] Type objectType)
            => objectType == typeof(PrizePoolItemDto);
    }
}
