/*
 * Wraps the rewards for a single level, keyed by SkuId; LevelRushModel looks these up by level
 * number.
 */
using System.Collections.Generic;
using SYDENOR.Common.Model;

namespace BRITEVEX.LevelRush.API.Model
{
    public class LevelRushRewardsModel
    {
        public readonly Dictionary<SkuId,LevelRushRewardDataModel> Rewards;
        public LevelRushRewardsModel(Dictionary<SkuId,LevelRushRewardDataModel> rewards)
        {
            Rewards = rewards;
        }
    }
}
