/*
 * Adds actions to a wrapped builder only when the event data reports a feature as available. The
 * set variants fetch the action from the same data by feature and animation id. The others add an
 * action the caller already built, which exists even when it ends up unused.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public class FeatureActionBuilder : IFeatureActionBuilder
    {
        private readonly IActionBuilder _actionBuilder;
        private readonly FeaturesEventDto _featuresEventDto;

        public FeatureActionBuilder(IActionBuilder actionBuilder, FeaturesEventDto featuresEventDto)
        {
            _actionBuilder = actionBuilder;
            _featuresEventDto = featuresEventDto;
        }

        public void AddSetIfFeatureAvailable(string featureId, string animationId)
        {
            if (_featuresEventDto.IsFeatureAvailable(featureId))
            {
                _actionBuilder.Add(_featuresEventDto.GetAnimationById(featureId, animationId));
            }
        }

        public void AddActionIfFeatureAvailable(string featureId, AbstractIntervalAction action)
        {
            if (_featuresEventDto.IsFeatureAvailable(featureId))
            {
                _actionBuilder.Add(action);
            }
        }

        /// <summary>
        /// One available feature among the given ids is enough to add the action.
        /// </summary>
        public void AddActionIfAnyFeatureAvailable(string[] featureIds, AbstractIntervalAction action)
        {
            if (_featuresEventDto.IsAnyFeatureAvailable(featureIds))
            {
                _actionBuilder.Add(action);
            }
        }

        /// <summary>
        /// The condition is checked first, so the event data is not queried when it is false.
        /// </summary>
        public void AddSetIf(bool condition, string featureId, string animationId)
        {
            if (condition && _featuresEventDto.IsFeatureAvailable(featureId))
            {
                _actionBuilder.Add(_featuresEventDto.GetAnimationById(featureId, animationId));
            }
        }
    }
}
