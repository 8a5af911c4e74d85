/*
 * String keys for named repositories. Each value equals its constant's name, but renaming a
 * constant does not change the stored string.
 */
namespace BRITEVEX.Arena.Load
{
    public static class RepositoryNames
    {
        public const string BalanceModel = "BalanceModel";
        public const string BonusModel = "BonusModel";
        public const string GamesRepository = "GamesRepository";
        public const string PromotionsRepository = "PromotionsRepository";
        public const string SegmentationProfile = "SegmentationProfile";
        public const string SetGameSessionData = "SetGameSessionData";
        public const string UserInfo = "UserInfo";
    }
}
