/*
 * Adds animation steps that depend on features. It can set a named animation or add a given
 * action, gated by one feature id, by any of several ids, or by an explicit condition together
 * with a feature id.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public interface IFeatureActionBuilder
    {
        void AddSetIfFeatureAvailable(string featureId, string animationId);
        void AddActionIfFeatureAvailable(string featureId, AbstractIntervalAction action);
        void AddActionIfAnyFeatureAvailable(string[] featureIds, AbstractIntervalAction action);
        void AddSetIf(bool condition, string featureId, string animationId);
    }
}
