namespace SYDENOR.Common.Utils.TaskResultNode
{
    /// <summary>
    /// WithDependency and WithResult take plain strings, so using these constants instead of
    /// literals keeps the names identical across nodes; a string that differs in spelling or case
    /// would not be equal.
    /// </summary>
    public static class TrnConst
    {
        public const string PromotionsRepository = "PromotionsRepository";
        public const string UserInfo = "UserInfo";
        public const string BalanceModel = "BalanceModel";
        public const string SegmentationProfile = "SegmentationProfile";
        public const string IBoostersService = "IBoostersService";
        public const string ILoyaltyService = "ILoyaltyService";
        public const string ISlotoClubModelRepository = "ISlotoClubModelRepository";
        public const string SaveGameFeatures = "SaveGameFeatures";
        public const string BonusModel = "BonusModel";
        public const string GamesRepository = "GamesRepository";
        public const string SetGameSessionData = "SetGameSessionData";
        public const string InAppsRepository = "InAppsRepository";
        public const string Migration = "Migration";
        public const string ModulesReady = "ModulesReady";
        public const string RemoteAssetsLoaded = "RemoteAssetsLoaded";
        public const string PrasRemoteAssetsLoaded = "PrasRemoteAssetsLoaded";
    }
}
