/*
 * Reads a polymorphic adventure reward. The numeric skuId is first narrowed to a defined enum
 * value, then used to pick the class that the data object is deserialized into, and the result is
 * stored in AdventuresRewardDto.data. Ids missing from the enum become Unknown, and any SKU
 * without a registered class, Unknown included, gets an empty UnknownRewardDataDto, so an
 * unrecognised reward still parses. Writing is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.Adventures.API.Dto.FullInfo;
using BRITEVEX.Adventures.API.Dto.Rewards;

namespace BRITEVEX.Adventures.API.Dto.Converters
{
    public class AdventureRewardsDtoConverter : JsonConverter
    {
        /// <summary>
        /// The three booster SKUs all map to BoosterRewardDto. Supporting a new reward kind needs
        /// an entry here plus its DTO, or its data falls back to UnknownRewardDataDto.
        /// </summary>
        private static readonly Dictionary<AdventuresRewardSkuIdType, Type> TypeRegistry =
            new Dictionary<AdventuresRewardSkuIdType, Type>
            {
                {AdventuresRewardSkuIdType.CoinsReward, typeof(CoinsRewardDataDto)},
                {AdventuresRewardSkuIdType.SlotoCardsReward, typeof(CardsRewardDto)},
                {AdventuresRewardSkuIdType.DiceBooster, typeof(BoosterRewardDto)},
                {AdventuresRewardSkuIdType.WhiteWedgeBonanzaBooster, typeof(BoosterRewardDto)},
                {AdventuresRewardSkuIdType.LevelBlastBooster, typeof(BoosterRewardDto)},
                {AdventuresRewardSkuIdType.ChooseYourPromo, typeof(ChooseYourPromoRewardDto)},
                {AdventuresRewardSkuIdType.MiniGame, typeof(MiniGameRewardDto)},
                {AdventuresRewardSkuIdType.SicBo, typeof(SicBoRewardDto)},
                {AdventuresRewardSkuIdType.CommunalJackpotMiniGame, typeof(JackpotWheelRewardDto)},
            };

        /// <summary>
        /// Despite the name, this holds every defined value of AdventuresRewardSkuIdType. The cast
        /// to long[] requires the enum's underlying type to be long.
        /// </summary>
        private static readonly HashSet<long> BoosterIds =
            new HashSet<long>((long[]) Enum.GetValues(typeof(AdventuresRewardSkuIdType)));

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException("This method not supported for this class");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var jo = JObject.Load(reader);
            var rewardDto = new AdventuresRewardDto
            {
                skuId = IdToEnum(jo.Value<long>("skuId"))
            };

            var type = GetRewardType(rewardDto.skuId);
            // ToObject uses a default serializer, so nested types that carry their own
            // JsonConverter attribute are still converted by it.
            rewardDto.data = jo.GetValue("data").ToObject(type);

            return rewardDto;
        }

        private static Type GetRewardType(AdventuresRewardSkuIdType rewardType)
        {
            return !TypeRegistry.TryGetValue(rewardType, out var type) ?
                typeof(UnknownRewardDataDto) :
                type;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType.GetTypeInfo().IsSubclassOf(typeof(AdventuresRewardDto));
        }

        public override bool CanWrite => false;

        /// <summary>
        /// Example: an id the enum does not define maps to Unknown, which has no registry entry, so
        /// GetRewardType returns UnknownRewardDataDto.
        /// </summary>
        private static AdventuresRewardSkuIdType IdToEnum(long id)
        {
            return !BoosterIds.Contains(id)
                ? AdventuresRewardSkuIdType.Unknown
                : (AdventuresRewardSkuIdType)id;
        }
    }
}
