/*
 * Internal contract that turns a features event DTO into one interval action holding the feature's
 * animation.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.FeatureReel.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconsAnimation
{
    internal interface IAnimationBuilderBase
    {
        AbstractIntervalAction GetFeatureAnimation(FeaturesEventDto featuresEventDto);
    }
}
