/*
 * Re-exposes two FeaturesType values as constants with the same names.
 */
namespace BRITEVEX.GameNRE.Model
{
    public static class FeatureTypes
    {
        public const FeaturesType FeatureActiveTrigger = FeaturesType.FeatureActiveTrigger;
        public const FeaturesType ExternalBonusFeatureTrigger = FeaturesType.ExternalBonusFeatureTrigger;
    }
}
