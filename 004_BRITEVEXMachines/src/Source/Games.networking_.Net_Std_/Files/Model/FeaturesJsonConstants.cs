namespace BRITEVEX.Machines.Networking.Model
{
    /// <summary>
    /// The server's names of the feature triggers' trigger and target types, as the reels jackpot commands filter them
    /// (NreFeaturesTriggerExtensions.ByTrigger/ByTarget/ByTargetType/ByTriggerType); the same strings the other machine
    /// files write out (CommonConstants.FeatureType).
    /// </summary>
    public static class FeaturesJsonConstants
    {
        public static class Trigger
        {
            public const string PROGRESSIVE_FEATURE = "PROGRESSIVE_FEATURE";
        }

        public static class TargetType
        {
            public const string USER = "USER";
            public const string COMBINATION = "COMBINATION";
        }
    }
}
