namespace BRITEVEX.Arena.Load
{
    // Keys under which the arena load extenders hand each other their results (TaskResultNodeBase.SetResult/GetResult);
    // each key is the name the extenders of other versions pass as a string ("GamesRepository", "UserInfo", ...).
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
