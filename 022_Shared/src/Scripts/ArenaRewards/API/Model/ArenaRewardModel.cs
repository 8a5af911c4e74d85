/*
 * SKU model with an added per-reward status code. ArenaRewardsListModel treats 0 as collected and
 * any other code as failed.
 */
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace BRITEVEX.ArenaRewards.API.Model
{
    public class ArenaRewardModel : SkuModel
    {
        public readonly long StatusCode;

        public ArenaRewardModel(string skuId, SkuDataModelBase skuData, long statusCode) : base(skuId, skuData)
        {
            StatusCode = statusCode;
        }
    }
}
