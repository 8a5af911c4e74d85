/*
 * Immutable details of one ace mini-game reward: the game id, which SKU is granted and its amount
 * as a double.
 */
using SYDENOR.Common.Model;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceRewardInfoModel
    {
        public readonly string GameId;

        public readonly SkuId SkuId;

        public readonly double SkuValue;

        public AceRewardInfoModel(string gameId, SkuId skuId, double skuValue)
        {
            GameId = gameId;
            SkuId = skuId;
            SkuValue = skuValue;
        }
    }
}
