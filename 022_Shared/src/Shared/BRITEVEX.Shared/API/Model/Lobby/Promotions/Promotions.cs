/*
 * Promotion models. PromotionInfo holds one promotion's header fields and typed data, and
 * PromotionDataBase.PromotiosDataTypes maps each promotion id to the data class that
 * PromotionInfoConverter builds for its "data" object. Four data classes share a multiplier
 * through MultiplierPromotionData; PiggyMoreCoinsData derives from the base directly.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Lobby.Promotions.Converters;

namespace BRITEVEX.Shared.API.Model.Lobby.Promotions
{
    public abstract class PromotionDataBase
    {
        protected PromotionDataBase()
        {
        }

        /// <summary>
        /// Only these five ids get typed data; a new promotion type with data needs its class
        /// registered here.
        /// </summary>
        public static readonly Dictionary<GamePromotion, System.Type> PromotiosDataTypes = new Dictionary<GamePromotion, System.Type>
        {
            { GamePromotion.MultiplyXp, typeof(MultiplyXpData) },
            { GamePromotion.LevelBlast, typeof(LevelBlastData) },
            { GamePromotion.DoubleBoom, typeof(DoubleBoomData) },
            { GamePromotion.PiggyMoreCoins, typeof(PiggyMoreCoinsData) },
            { GamePromotion.DoubleWhiteWedges, typeof(WhiteWedgeBonanzaData) }
        };
    }

    public abstract class MultiplierPromotionData : PromotionDataBase
    {
        public double multiplier;
    }

    public class MultiplyXpData : MultiplierPromotionData
    {
    }

    public class LevelBlastData : MultiplierPromotionData
    {
        public int minLevelInRange;
        public int maxLevelInRange;
        public int level;
        public string label;
    }

    public class DoubleBoomData : MultiplierPromotionData
    {
        public int minLevelInRange;
        public int maxLevelInRange;
        public bool isEven;
        public string label;
    }

    public class PiggyMoreCoinsData : PromotionDataBase
    {
        public double coinsPercentage;
    }

    public class WhiteWedgeBonanzaData : MultiplierPromotionData
    {
    }

    public class PromotionsRequest : AuthenticatedRequestBase
    {
    }

    public class Promotions : List<PromotionInfo>, IPlainResponse
    {
        /// <summary>
        /// Always null: this response type carries no service message.
        /// </summary>
        public ServiceMessage ServiceMessage
        {
            get { return null; }
        }
    }

    [JsonConverter(typeof(PromotionInfoConverter))]
    public class PromotionInfo
    {
        public GamePromotion id;
        public string type;
        public int segment_id;
        public bool active;
        public long due;
        public string description;

        public PromotionDataBase data;

        /// <summary>
        /// Holds the raw JSON object the converter read; JsonIgnore keeps it out of serialization.
        /// </summary>
        [JsonIgnore] public Newtonsoft.Json.Linq.JObject source;

        public TData GetData<TData>() where TData : PromotionDataBase
        {
            // Returns null when data is null or of another class, for example
            // GetData<LevelBlastData>() on a DoubleBoom promotion.
            return data as TData;    
        }
    }
}
