/*
 * Holds one clan's chest cycle: the clan point total, reward tiers and member points, and derives
 * the local user's chest progress from them. Lookups that find nothing return the shared Empty
 * instances instead of null. The comparisons below test reference equality against those
 * instances. Chests are read as ordered by rising FromUserPoints.
 */
using System.Linq;
using Linq.Extras;
using BRITEVEX.Clans.API.Chests.Model.Config;
using BRITEVEX.Clans.API.Chests.Model.State;

namespace BRITEVEX.Clans.API.Chests.Model
{
    public class ClanChestsModel
    {
        public static readonly ClanChestsModel Empty = new ClanChestsModel(
            0,
            string.Empty,
            "0",
            0,
            new ClanChestsRewardModel[0],
            new ClanChestsUserStateModel[0]);

        public ClanChestsModel(
            long cycleEndTimestampUtc,
            string clanId,
            string generalAssetId,
            long totalPoints,
            ClanChestsRewardModel[] rewards,
            ClanChestsUserStateModel[] users)
        {
            CycleEndTimestampUtc = cycleEndTimestampUtc;
            ClanId = clanId;
            GeneralAssetId = generalAssetId;
            TotalPoints = totalPoints;
            Rewards = rewards;
            Users = users;
        }

        public long CycleEndTimestampUtc { get; }
        public string ClanId { get; }
        public string GeneralAssetId { get; }
        public long TotalPoints { get; }
        public ClanChestsRewardModel[] Rewards { get; }
        public ClanChestsUserStateModel[] Users { get; }

        /// <summary>
        /// Returns the first reward typed ELIGIBLE, or else ClanChestsRewardModel.Empty, whose
        /// chest array is empty.
        /// </summary>
        public ClanChestsRewardModel GetEligibleReward => Rewards
            .FirstOrDefault(reward => reward.RewardType == ClanChestsRewardType.Eligible)
                ?? ClanChestsRewardModel.Empty;

        public ClanChestsUserStateModel GetOwnUser =>
            Users.FirstOrDefault(user => user.IsOwnUser) ?? ClanChestsUserStateModel.Empty;

        /// <summary>
        /// Returns the last chest whose threshold the local user has reached; for example,
        /// thresholds 0, 100 and 300 with 150 points give the 100 chest.
        /// </summary>
        public ClanChestsRewardChestModel GetUserCurrentChest =>
            GetEligibleReward.Chests.LastOrDefault(chest => GetOwnUser.Points >= chest.FromUserPoints)
                ?? ClanChestsRewardChestModel.Empty;

        public ClanChestsRewardChestModel GetUserNextChest
        {
            get
            {
                // IndexOf gives -1 for the Empty chest, so the index becomes 0 and the first chest
                // is next. In the 150-point example, index 1 plus 1 gives 2, the 300 chest.
                var indexOfCurrentChest = GetEligibleReward.Chests.IndexOf(GetUserCurrentChest) + 1;
                // There is no next chest once the index passes the last chest.
                if (GetEligibleReward.Chests.Length <= indexOfCurrentChest)
                {
                    return ClanChestsRewardChestModel.Empty;
                }

                return GetEligibleReward.Chests[indexOfCurrentChest];
            }
        }

        public ClanChestsRewardChestModel GetUserFinalChest => GetEligibleReward.Chests.IsNullOrEmpty()
            ? ClanChestsRewardChestModel.Empty
            : GetEligibleReward.Chests.Last();

        /// <summary>
        /// Requires an ELIGIBLE reward and clan points at or above its threshold.
        /// </summary>
        public bool IsClanEligible =>
            GetEligibleReward != ClanChestsRewardModel.Empty
                && TotalPoints >= GetEligibleReward.FromClanPoints;

        /// <summary>
        /// True only when the user holds some chest and no chest follows it.
        /// </summary>
        public bool IsFinalChest =>
            GetUserCurrentChest != ClanChestsRewardChestModel.Empty
                && GetUserNextChest == ClanChestsRewardChestModel.Empty;
    }
}
