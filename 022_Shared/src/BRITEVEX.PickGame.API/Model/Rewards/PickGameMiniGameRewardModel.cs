/*
 * Reward that carries the result of a mini game, stored with its sku id.
 */
using BRITEVEX.PickGame.API.Model.Rewards.RewardResult;

namespace BRITEVEX.PickGame.API.Model.Rewards
{
    public class PickGameMiniGameRewardModel : PickGameBaseRewardModel
    {
        public readonly MiniGameRewardResultModel RewardResult;

        public PickGameMiniGameRewardModel(string skuId, MiniGameRewardResultModel rewardResult) : base(skuId)
        {
            RewardResult = rewardResult;
        }
    }
}
