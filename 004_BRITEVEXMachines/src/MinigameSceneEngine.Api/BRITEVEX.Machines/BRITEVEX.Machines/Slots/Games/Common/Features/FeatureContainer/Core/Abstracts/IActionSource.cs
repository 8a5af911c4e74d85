/*
 * Gives an interval action for an animation id, feature context and DTO; contravariant TDto means
 * a base-DTO source accepts derived DTOs.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureContainer.Core.Abstracts
{
    public interface IActionSource<in TDto>
        where TDto: class
    {
        AbstractIntervalAction GetAnimationById(string animationId, FeatureContext featureContext, TDto dto);

        void Initialize(FeatureContext featureContext);
    }
}
