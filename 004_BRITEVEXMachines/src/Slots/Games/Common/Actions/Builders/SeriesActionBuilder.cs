/*
 * Action builder that combines two or more actions into a SeriesAction, so they run one after
 * another in the order they were added. Zero or one action is handled before CustomBuild is
 * reached, and instances come only from the static factories.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public class SeriesActionBuilder : BaseActionBuilder
    {
        private SeriesActionBuilder()
        {
        }

        private SeriesActionBuilder(int count) : base(count)
        {
        }

        protected override AbstractIntervalAction CustomBuild(List<AbstractIntervalAction> actions)
        {
            return new SeriesAction(actions);
        }

        public static IActionBuilder CreateActionBuilder()
        {
            return new SeriesActionBuilder();
        }

        public static IActionBuilder CreateActionBuilder(int count)
        {
            return new SeriesActionBuilder(count);
        }
    }
}
