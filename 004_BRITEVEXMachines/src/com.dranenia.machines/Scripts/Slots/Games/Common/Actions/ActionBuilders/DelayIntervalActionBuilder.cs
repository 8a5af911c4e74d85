/*
 * Produces an idle action that only takes time. It builds an EmptyIntervalAction with 0 and then
 * gives it the stored delay as its duration through WithDuration.
 */
using Evtero.Actions.Interval;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of EmptyIntervalAction.
    /// </summary>
    public class DelayIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly int _delay;

        public DelayIntervalActionBuilder(int delay)
        {
            _delay = delay;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            return new EmptyIntervalAction(0).WithDuration(_delay);
        }
    }
}
