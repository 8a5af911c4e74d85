/*
 * Applies one step to each node of a collection. Build walks the nodes in order, asks the subclass
 * for a step for each node along with its zero-based position, adds every step to the shared
 * builder, and returns whatever the builder produces.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public abstract class CollectedActionBase : BaseAction
    {
        private readonly IEnumerable<ControlNode> _items;
        private readonly IActionBuilder _actionBuilder;

        public CollectedActionBase(IEnumerable<ControlNode> items, IActionBuilder actionBuilder)
        {
            _items = items;
            _actionBuilder = actionBuilder;
        }

        protected override AbstractIntervalAction Build()
        {
            int index = 0;
            // The enumerable is walked each time Build runs. An empty collection adds no steps,
            // and the result is whatever the builder returns with nothing added.
            foreach (var item in _items)
            {
                _actionBuilder.Add(GetAction(index, item));
                index++;
            }

            return _actionBuilder.Build();
        }

        protected abstract AbstractIntervalAction GetAction(int index, ControlNode obj);
    }
}
