/*
 * Answers whether a given FeaturesFromDynamicConfig entry is enabled.
 */
namespace BRITEVEX.Contracts.Segments
{
    public interface IFeaturesFromDynamicConfigProvider
    {
        bool IsFeatureEnabled(FeaturesFromDynamicConfig featuresFromDynamicConfig);
    }
}
