/*
 * Summarizes the end of a clan chest cycle. It holds the clan's points against the eligibility
 * threshold, the user's points, the reward ID and type, a nullable coin amount, the achieved chest
 * previews and a bundle. All values are fixed at construction.
 */
using BRITEVEX.Bundles.API.Model;

namespace BRITEVEX.Clans.API.Chests.ClanChestsCycleFinish.Model
{
    public class ClanChestsCycleFinishModel
    {
        public ClanChestsCycleFinishModel(
            double? coinsAmount,
            long currentClanPoints,
            long eligibleClanPoints,
            string rewardId,
            string rewardType,
            long userPoints,
            ChestsPreviewModel[] achievedChests,
            BundleModel bundleModel)
        {
            CoinsAmount = coinsAmount;
            CurrentClanPoints = currentClanPoints;
            EligibleClanPoints = eligibleClanPoints;
            RewardId = rewardId;
            RewardType = rewardType;
            UserPoints = userPoints;
            BundleModel = bundleModel;
            AchievedChests = achievedChests;
        }

        public double? CoinsAmount { get; }
        public long CurrentClanPoints { get; }
        public long EligibleClanPoints { get; }
        public string RewardId { get; }
        public string RewardType { get; }
        public long UserPoints { get; }
        public BundleModel BundleModel { get; }
        public ChestsPreviewModel[] AchievedChests { get; }

        /// <summary>
        /// True unless the bundle compares equal to BundleModel.Empty.
        /// </summary>
        public bool HasBundles => BundleModel != BundleModel.Empty;

        /// <summary>
        /// Empty passes 0 for the nullable coin amount, so its CoinsAmount is 0, not null.
        /// </summary>
        public static readonly ClanChestsCycleFinishModel Empty = new ClanChestsCycleFinishModel(
            0,
            0,
            0,
            string.Empty,
            string.Empty,
            0,
            new ChestsPreviewModel[0],
            BundleModel.Empty);
    }
}
