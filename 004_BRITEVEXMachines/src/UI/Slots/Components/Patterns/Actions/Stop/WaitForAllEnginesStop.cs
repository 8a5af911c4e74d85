/*
 * Builds one WaitForAction on SlotsStoped per engine at construction and runs them side by side in
 * a single ParallelInterval, so engines added to the list afterwards are not waited on.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.AnimationActions;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
    internal class WaitForAllEnginesStop : BaseAction
    {
        private readonly AbstractIntervalAction[] _actions;

        internal WaitForAllEnginesStop(IReadOnlyList<ReelEngine> engines)
        {
            _actions = new AbstractIntervalAction[engines.Count];

            for (var i = 0; i < engines.Count; i++)
            {
                _actions[i] = new WaitForAction(engines[i], "SlotsStoped");
            }
        }

        protected override AbstractIntervalAction Build()
        {
            return new ParallelInterval(_actions);
        }
    }
}
