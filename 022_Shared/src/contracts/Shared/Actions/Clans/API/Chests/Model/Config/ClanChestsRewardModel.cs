/*
 * A clan reward tier: its type string, the clan points it starts at, and its chests. Empty has a
 * blank type and an empty chest array, so chest lookups on it find nothing.
 */
namespace BRITEVEX.Clans.API.Chests.Model.Config
{
    public class ClanChestsRewardModel
    {
        public static ClanChestsRewardModel Empty = new ClanChestsRewardModel(
            string.Empty,
            0,
            new ClanChestsRewardChestModel[0]);

        public ClanChestsRewardModel(
            string rewardType,
            long fromClanPoints,
            ClanChestsRewardChestModel[] chests)
        {
            RewardType = rewardType;
            FromClanPoints = fromClanPoints;
            Chests = chests;
        }

        public string RewardType { get; }
        public long FromClanPoints { get; }

        public ClanChestsRewardChestModel[] Chests { get; }
    }
}
