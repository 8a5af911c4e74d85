/*
 * Composes other builders into one ParallelInterval. Each BuildAnimation call asks every child
 * builder, in array order, to build a fresh action and wraps the results together. A child that
 * subscribes to events during its build, as the wait builders here do, subscribes again on every
 * build. The constructor rejects an empty array.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of a ParallelInterval.
    /// </summary>
    public class ParallelIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly IIntervalActionBuilder[] _intervalActionBuilders;

        public ParallelIntervalActionBuilder(params IIntervalActionBuilder[] intervalActionBuilders)
        {
            if (intervalActionBuilders.Length == 0)
            {
                throw new InvalidOperationException("ReelActionsBuilders array can't be empty.");
            }
            _intervalActionBuilders = intervalActionBuilders;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            var intervalActions = new List<AbstractIntervalAction>(_intervalActionBuilders.Length);
            for (int i = 0; i < _intervalActionBuilders.Length; i++)
            {
                intervalActions.Add(_intervalActionBuilders[i].BuildAnimation());
            }

            return new ParallelInterval(intervalActions);
        }
    }
}
