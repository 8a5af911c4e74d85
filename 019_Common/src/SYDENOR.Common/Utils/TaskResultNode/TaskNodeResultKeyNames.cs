namespace SYDENOR.Common.Utils.TaskResultNode
{
    /// <summary>Keys under which loading task nodes publish their results to the other nodes.</summary>
    public static class TaskNodeResultKeyNames
    {
        public const string SegmentationProfile = "SegmentationProfile";
        public const string GamesRepository = "GamesRepository";
        public const string UserInfo = "UserInfo";
        public const string BonusModel = "BonusModel";
    }
}
