/*
 * A reward with its SKU. data holds a SKU-specific object chosen by AdventureRewardsDtoConverter.
 */
#pragma warning disable 1591

using Newtonsoft.Json;

namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    [JsonConverter(typeof(Converters.AdventureRewardsDtoConverter))]
    public class AdventuresRewardDto
    {
        public AdventuresRewardSkuIdType skuId;
        public object data;
    }
}
#pragma warning restore 1591
