/*
 * Pairs a chest's starting point threshold with an asset ID. Empty uses 0 points and asset ID "0",
 * the same values as ClanChestsRewardChestModel.Empty.
 */
namespace BRITEVEX.Clans.API.Chests.ClanChestsCycleFinish.Model
{
    public class ChestsPreviewRawModel
    {
        public ChestsPreviewRawModel(
            long fromUserPoints,
            string assetId)
        {
            FromUserPoints = fromUserPoints;
            AssetId = assetId;
        }

        public long FromUserPoints { get; }
        public string AssetId { get; }

        public static readonly ChestsPreviewRawModel Empty = new ChestsPreviewRawModel(
            0,
            "0");
    }
}
