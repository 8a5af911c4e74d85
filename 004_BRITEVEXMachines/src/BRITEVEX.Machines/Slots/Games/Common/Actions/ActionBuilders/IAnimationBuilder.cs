/*
 * Collects interval action builders, one at a time or as an array. BuildAllAnimation returns the
 * list of animations built from them.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    public interface IAnimationBuilder
    {
        void AddIntervalActionBuilder(IIntervalActionBuilder intervalActionBuilder);
        void AddIntervalActionBuilder(IIntervalActionBuilder[] intervalActionBuilders);
        List<AbstractIntervalAction> BuildAllAnimation();
    }
}
