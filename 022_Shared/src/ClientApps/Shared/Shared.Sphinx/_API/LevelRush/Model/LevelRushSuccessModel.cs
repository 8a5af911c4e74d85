/*
 * Result of a completed level rush challenge: its id and its rewards keyed by SkuId. Empty is one
 * shared instance with an empty id and an empty dictionary, so callers can iterate its rewards
 * without a null check.
 */
using System.Collections.Generic;
using SYDENOR.Common.Model;

namespace BRITEVEX.LevelRush.API.Model
{
    public class LevelRushSuccessModel
    {
        public static readonly LevelRushSuccessModel Empty = new LevelRushSuccessModel(string.Empty, new Dictionary<SkuId,LevelRushRewardDataModel>(0));
        
        public readonly string ChallengeId;
        public readonly Dictionary<SkuId, LevelRushRewardDataModel> LevelRewards;
        public LevelRushSuccessModel(string challengeId, Dictionary<SkuId, LevelRushRewardDataModel> rewards)
        {
            ChallengeId = challengeId;
            LevelRewards = rewards;
        }
    }
}
