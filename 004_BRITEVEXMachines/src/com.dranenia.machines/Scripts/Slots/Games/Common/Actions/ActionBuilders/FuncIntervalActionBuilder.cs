/*
 * Wraps one callback in a FuncIntervalAction with its flag set to true. Each build returns a new
 * action around the same delegate. The constructor rejects null, so a build never wraps a null
 * callback.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of FuncAction.
    /// </summary>
    public class FuncIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly Action _action;

        public FuncIntervalActionBuilder(Action action)
        {
            if (action == null)
            {
                throw new InvalidOperationException("Action can't be null.");
            }

            _action = action;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            return new FuncIntervalAction(_action, true);
        }
    }
}
