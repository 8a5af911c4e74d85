/*
 * Immutable chest tier: the user points it starts at, a bundle ID, an asset ID and a coin amount.
 * Empty has a zero threshold and no bundle. HasBundles is true only for a non-null, non-empty
 * bundle ID.
 */
namespace BRITEVEX.Clans.API.Chests.Model.Config
{
    public class ClanChestsRewardChestModel
    {
        public static readonly ClanChestsRewardChestModel Empty = new ClanChestsRewardChestModel(0, string.Empty, "0", 0);

        public ClanChestsRewardChestModel(
            long fromUserPoints,
            string bundleId,
            string assetId,
            double coinsAmount)
        {
            FromUserPoints = fromUserPoints;
            BundleId = bundleId;
            AssetId = assetId;
            CoinsAmount = coinsAmount;
        }

        public long FromUserPoints { get; }
        public string BundleId { get; }
        public string AssetId { get; }
        public double CoinsAmount { get; }

        public bool HasBundles => !string.IsNullOrEmpty(BundleId);
    }
}
