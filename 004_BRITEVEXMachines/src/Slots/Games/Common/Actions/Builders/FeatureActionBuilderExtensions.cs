/*
 * Fluent wrappers over IFeatureActionBuilder: each forwards to the matching method and returns the
 * same builder typed as T. A chain on a composite builder can therefore mix feature adds with
 * plain adds from ActionBuilderExtensions.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public static class FeatureActionBuilderExtensions
    {
        public static T AddAnimationSetIfFeatureAvailable<T>(this T featureBuilder, string featureId, string animationId) where T : IFeatureActionBuilder
        {
            featureBuilder.AddSetIfFeatureAvailable(featureId, animationId);
            return featureBuilder;
        }

        public static T AddIfFeatureAvailable<T>(this T featureBuilder, string featureId, AbstractIntervalAction action) where T : IFeatureActionBuilder
        {
            featureBuilder.AddActionIfFeatureAvailable(featureId, action);
            return featureBuilder;
        }

        public static T AddIfAnyFeatureAvailable<T>(this T featureBuilder, string[] featureIds, AbstractIntervalAction action) where T : IFeatureActionBuilder
        {
            featureBuilder.AddActionIfAnyFeatureAvailable(featureIds, action);
            return featureBuilder;
        }

        /// <summary>
        /// The condition is passed through, so a false value adds nothing whatever the feature's
        /// availability.
        /// </summary>
        public static T AddAnimationSetIf<T>(this T featureBuilder, bool condition, string featureId, string animationId) where T : IFeatureActionBuilder
        {
            featureBuilder.AddSetIf(condition, featureId, animationId);
            return featureBuilder;
        }
    }
}
