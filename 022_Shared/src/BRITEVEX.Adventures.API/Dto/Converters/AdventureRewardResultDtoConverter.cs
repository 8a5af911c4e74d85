/*
 * Reads one reward result whose result field changes shape by SKU. For SicBo it is a plain string,
 * for CommunalJackpotMiniGame it is an object whose gameId is kept, and for any other SKU the
 * result stays empty. Writing is not supported.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.Adventures.API.Dto.FullInfo;

namespace BRITEVEX.Adventures.API.Dto.Converters
{
    public class AdventureRewardResultDtoConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException("This method not supported for this class");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var jo = JObject.Load(reader);

            var skuId = (AdventuresRewardSkuIdType) jo.Value<long>("skuId");
            var result = string.Empty;
            switch (skuId)
            {
                case AdventuresRewardSkuIdType.SicBo:
                    result = jo.Value<string>("result");
                    break;
                
                case AdventuresRewardSkuIdType.CommunalJackpotMiniGame:
                
                    // The nested object is deserialized into JackpotWheelRewardDto with a default
                    // serializer, and only its gameId is stored as the result string.
                    result = ((JackpotWheelRewardDto) jo.GetValue("result").ToObject(typeof(JackpotWheelRewardDto))).gameId;
                    break;
            }

            var retVal = new RewardResultDto
            {
                skuId = skuId,
                result = result
            };

            return retVal;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(RewardResultDto);
        }

        /// <summary>
        /// With CanWrite false, Newtonsoft skips this converter when writing and serializes
        /// RewardResultDto normally instead of calling WriteJson.
        /// </summary>
        public override bool CanWrite => false;
    }
}
