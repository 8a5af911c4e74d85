/*
 * String keys naming task-node results; each constant's value equals its own name.
 */
namespace SYDENOR.Common.Utils.TaskResultNode
{
    public static class TaskNodeResultKeyNames
    {
        public const string SegmentationProfile = "SegmentationProfile";
        public const string GamesRepository = "GamesRepository";
        public const string UserInfo = "UserInfo";
        public const string BonusModel = "BonusModel";
    }
}
