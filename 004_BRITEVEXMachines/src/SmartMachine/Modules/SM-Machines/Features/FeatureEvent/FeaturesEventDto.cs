/*
 * Facade that FeatureBuilderEvent carries to features. It routes animation requests to the
 * animation builder, info requests to the info provider and availability checks to the
 * availability provider. The batch methods validate their arguments, then loop over the single-id
 * calls.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public class FeaturesEventDto
    {
        private readonly IFeatureBuilderAnimation _animationBuilder;
        private readonly IFeatureBuilderInfo _builderInfo;
        private readonly IFeatureBuilderAvailable _builderAvailable;

        public FeaturesEventDto(
            IFeatureBuilderAnimation animationBuilder,
            IFeatureBuilderInfo builderInfo,
            IFeatureBuilderAvailable builderAvailable
            )
        {
            _animationBuilder = animationBuilder;
            _builderInfo = builderInfo;
            _builderAvailable = builderAvailable;
        }

        public Evtero.Actions.AbstractIntervalAction GetAnimationById(string featureId, string animationId)
        {
            return _animationBuilder.BuildAnimationById(featureId, animationId);
        }

        /// <summary>
        /// Returns one action per animation id, in the same order; ids ("a", "b") give the actions
        /// for a and then b. A null, empty or whitespace featureId, or a null array, throws. An
        /// empty array returns an empty result.
        /// </summary>
        public Evtero.Actions.AbstractIntervalAction[] GetAnimationsById(string featureId, params string[] animationIds)
        {
            if (string.IsNullOrWhiteSpace(featureId) || animationIds == null)
            {
                throw new ArgumentNullException("Parameters can't be 'NULL' or Empty");
            }

            Evtero.Actions.AbstractIntervalAction[] result = new Evtero.Actions.AbstractIntervalAction[animationIds.Length];

            for (int i = 0; i < animationIds.Length; i++)
            {
                result[i] = GetAnimationById(featureId, animationIds[i]);
            }

            return result;
        }

        public IFeatureBuilderGeneralInfo GetFeatureBuilderInfo(string featureId)
        {
            return _builderInfo.GetFeatureBuilderInfoById(featureId);
        }

        /// <summary>
        /// Returns the whole info provider rather than the info for one feature.
        /// </summary>
        public IFeatureBuilderInfo GetBuilderInfo()
        {
            return _builderInfo;
        }

        public bool IsFeatureAvailable(string featureId)
        {
            return _builderAvailable.IsFeatureAvailableById(featureId);
        }

        /// <summary>
        /// Stops at the first id reported available and returns true; an empty array returns false.
        /// For ("A", "B", "C") with only B available, A and B are queried and C never is.
        /// </summary>
        public bool IsAnyFeatureAvailable(params string[] featureIds)
        {
            if (featureIds == null)
            {
                throw new ArgumentNullException("Parameter 'featureIds' can't be 'NULL'");
            }

            bool result = false;

            for (int i = 0; i < featureIds.Length; i++)
            {
                result = _builderAvailable.IsFeatureAvailableById(featureIds[i]);

                if (result)
                {
                    break;
                }
            }

            return result;
        }
    }
}
