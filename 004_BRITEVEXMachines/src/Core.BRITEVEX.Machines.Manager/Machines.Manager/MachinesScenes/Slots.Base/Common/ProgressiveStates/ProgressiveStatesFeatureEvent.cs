/*
 * Carries the outcome of one feature check: whether the spin counts as a progressive-states
 * feature, plus its data, which the builder sends as null when it does not.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates
{
    public class ProgressiveStatesFeatureEvent : IEvent
    {
        public readonly bool IsFeature;

        public readonly ProgressiveStatesFeatureDto ProgressiveStatesFeatureDto;

        public ProgressiveStatesFeatureEvent(bool isFeature, ProgressiveStatesFeatureDto progressiveStatesFeatureDto)
        {
            IsFeature = isFeature;
            ProgressiveStatesFeatureDto = progressiveStatesFeatureDto;
        }
    }
}
