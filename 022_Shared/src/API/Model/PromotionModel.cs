/*
 * One promotion entry: id, type string, expiration, indicator strings and a typed data payload.
 * The Newtonsoft attribute routes its JSON handling through PromotionModelConverter.
 */
using Newtonsoft.Json;
using BRITEVEX.Promotions.Converters;

namespace BRITEVEX.Promotions.Model
{
    [JsonConverter(typeof(PromotionModelConverter))]
    public class PromotionModel
    {
        public GamePromotion Id;
        public string Type;
        public long Expiration;
        public string[] PromotionIndicators;
        public PromotionDataBase PromotionData;

        /// <summary>
        /// Uses an as-cast, so it returns null instead of throwing when PromotionData is null or of
        /// another type.
        /// </summary>
        public TData GetData<TData>() where TData : PromotionDataBase
        {
            return PromotionData as TData;
        }

        public bool IsActive = true;
    }
}
