/*
 * Action builder whose composites run their actions in parallel through ParallelInterval. The
 * constructors are private, so instances come only from CreateActionBuilder, typed as
 * IActionBuilder.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public class ParallelActionBuilder : BaseActionBuilder
    {
        private ParallelActionBuilder()
        {
        }

        private ParallelActionBuilder(int count) : base(count)
        {
        }

        protected override AbstractIntervalAction CustomBuild(List<AbstractIntervalAction> actions)
        {
            return new ParallelInterval(actions);
        }

        public static IActionBuilder CreateActionBuilder()
        {
            return new ParallelActionBuilder();
        }
        /// <summary>
        /// count presizes the internal list and does not limit how many actions can be added.
        /// </summary>
        public static IActionBuilder CreateActionBuilder(int count)
        {
            return new ParallelActionBuilder(count);
        }
    }
}
