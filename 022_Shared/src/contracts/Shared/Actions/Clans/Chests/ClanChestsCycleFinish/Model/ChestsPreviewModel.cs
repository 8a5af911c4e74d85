/*
 * Immutable chest preview holding a starting point threshold plus image and name strings.
 * ClanChestsCycleFinishModel carries an array of these as the achieved chests. Empty has zero
 * points and blank strings.
 */
namespace BRITEVEX.Clans.API.Chests.ClanChestsCycleFinish.Model
{
    public class ChestsPreviewModel
    {
        public ChestsPreviewModel(
            long fromUserPoints,
            string chestImage,
            string chestName)
        {
            FromUserPoints = fromUserPoints;
            ChestImage = chestImage;
            ChestName = chestName;
        }

        public long FromUserPoints { get; }
        public string ChestImage { get; }
        public string ChestName { get; }

        public static readonly ChestsPreviewModel Empty = new ChestsPreviewModel(
            0,
            string.Empty,
            string.Empty);
    }
}
