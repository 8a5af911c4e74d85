/*
 * Produces one interval action. IAnimationBuilder collects these builders.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    public interface IIntervalActionBuilder
    {
        AbstractIntervalAction BuildAnimation();
    }
}
