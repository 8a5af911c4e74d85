/*
 * Builds an interval action for a feature id plus animation id.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    public interface IFeatureBuilderAnimation
    {
        AbstractIntervalAction BuildAnimationById(string featureId, string animationId);
    }
}
