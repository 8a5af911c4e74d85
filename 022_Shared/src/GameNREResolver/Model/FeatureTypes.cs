namespace BRITEVEX.GameNRE.Model
{
    /// <summary>
    /// The win types of the triggers the extended state machine's feature managers read, by the name those callers
    /// give them (BonusFeatureManagers, ExternalBonusFeatureManagers pass them to ByWinType).
    /// </summary>
    public static class FeatureTypes
    {
        public const FeaturesType FeatureActiveTrigger = FeaturesType.FeatureActiveTrigger;
        public const FeaturesType ExternalBonusFeatureTrigger = FeaturesType.ExternalBonusFeatureTrigger;
    }
}
