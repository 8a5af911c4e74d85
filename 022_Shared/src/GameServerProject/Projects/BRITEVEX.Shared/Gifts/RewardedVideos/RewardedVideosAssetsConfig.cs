/*
 * Text-asset keys under which rewarded-video ad titles and messages are stored.
 */
namespace BRITEVEX.Shared.Gifts.RewardedVideos
{
    public class RewardedVideosAssetsConfig
    {
        public const string VideoAdTitle = "title";
        public const string VideoAdMessage = "message";
    }
}
