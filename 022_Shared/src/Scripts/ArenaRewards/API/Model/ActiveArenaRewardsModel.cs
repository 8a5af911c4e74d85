/*
 * Immutable pair that identifies an active arena reward and its bundle, set once through the
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using System.Runtime.Serialization;


namespace BRITEVEX.ArenaRewards.API.Model
{
    [ExcludeFromCodeCoverage]
    [UsedImplicitly]
    [DataContract]
    public class ActiveArenaRewardsModel
    {
        public readonly string RewardId;
        public readonly string BundleId;

        public ActiveArenaRewardsModel(string rewardId, string bundleId)
        {
            RewardId = rewardId;
            BundleId = bundleId;
        }
    }
}
