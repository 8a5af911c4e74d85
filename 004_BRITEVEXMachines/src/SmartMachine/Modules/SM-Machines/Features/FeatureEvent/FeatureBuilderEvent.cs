/*
 * Event that carries a FeaturesEventDto through the event system; it only stores the DTO it is
 * given.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public class FeatureBuilderEvent : IEvent
    {
        public readonly FeaturesEventDto FeaturesEventDto;
        public FeatureBuilderEvent(FeaturesEventDto featuresEventDto)
        {
            this.FeaturesEventDto = featuresEventDto;
        }
    }
}
