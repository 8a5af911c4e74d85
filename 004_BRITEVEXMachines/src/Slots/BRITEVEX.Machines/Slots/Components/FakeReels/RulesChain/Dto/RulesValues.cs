/*
 * String keys for values stored in an IRuleData bag during fake reel rules, so writers and readers
 * share one spelling. Values mostly equal the member name minus its Key suffix.
 * FeaturesEventDtoKey maps to FeatureEventDto, without the s, and BonusGameInfo has no Key suffix
 * at all.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto
{
    public static class RulesValues
    {
        public const string CurrentResponseKey = "CurrentResponse";

        public const string PreviousResponseKey = "PreviousResponse";

        public const string FeaturesEventDtoKey = "FeatureEventDto";

        public const string ReelIndexesSourceKey = "ReelIndexesSource";
        
        public const string WildReelIndexesSourceKey = "WildReelIndexesSource";
        
        public const string FastCachReelIndexesSourceKey = "FastCachReelIndexesSource";

        public const string IconModelKey = "IconModel";

        public const string BetValueKey = "BetValue";

        public const string SymbolBySymbolReplaceKey = "SymbolBySymbolReplace";

        public const string SymbolBySymbolPerReelReplaceKey = "SymbolBySymbolPerReelReplace";

        public const string CurrentReplaceSourceKey = "CurrentReplaceSource";

        public const string TypeBySymbolReplaceKey = "TypeBySymbolReplace";

        public const string SlotParamsKey = "SlotParams";

        public const string BetRangeIdKey = "BetRangeId";

        public const string ReplaceIconsSourceKey = "ReplaceIconsSource";

        public const string BonusGameInfo = "BonusGameInfo";
    }
}
