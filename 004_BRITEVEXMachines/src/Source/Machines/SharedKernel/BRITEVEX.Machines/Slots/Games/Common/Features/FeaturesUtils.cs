/*
 * Gets a feature's model from a features event as the caller's type, returning default(T) when the
 * event is null or the feature is unknown or not available.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    using FeatureEvent;

    public class FeaturesUtils
    {
        public static T FeatureModelDtoFromFeaturesEventDto<T>(FeaturesEventDto featuresEventDto, string featureId)
        {
            T featureModelDto = default(T);
            if (featuresEventDto != null)
            {
                var featureBuilderInfo = featuresEventDto.GetFeatureBuilderInfo(featureId);
                if (featureBuilderInfo != null && featureBuilderInfo.IsAvailable)
                {
                    // The explicit cast throws when the stored model is not a T; it does not fall
                    // back to default.
                    featureModelDto = (T) featureBuilderInfo.FeatureModelDto;
                }
            }
            return featureModelDto;
        }
    }
}
