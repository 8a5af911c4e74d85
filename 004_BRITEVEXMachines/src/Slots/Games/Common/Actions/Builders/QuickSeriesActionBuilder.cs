/*
 * Action builder that combines two or more actions into a QuickSeriesAction, passing true as its
 * second argument. Instances are created only through the static factories, and the optional count
 * just presizes the internal list.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public class QuickSeriesActionBuilder : BaseActionBuilder
    {
        private QuickSeriesActionBuilder()
        {
        }

        private QuickSeriesActionBuilder(int count) : base(count)
        {
        }

        protected override AbstractIntervalAction CustomBuild(List<AbstractIntervalAction> actions)
        {
            return new QuickSeriesAction(actions, true);
        }

        public static IActionBuilder CreateActionBuilder()
        {
            return new QuickSeriesActionBuilder();
        }

        public static IActionBuilder CreateActionBuilder(int count)
        {
            return new QuickSeriesActionBuilder(count);
        }
    }
}
