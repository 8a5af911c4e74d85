/*
 * Switches every control node in a collection to one named state: it produces one state-change
 * step per node and lets the base class and its builder combine those steps into a single action.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public class ChangeAllItemsToStateAction : CollectedActionBase
    {
        private readonly string _state;
        private readonly bool _changeStateOnEnd;

        public ChangeAllItemsToStateAction(IEnumerable<ControlNode> items, IActionBuilder actionBuilder, string state, bool changeStateOnEnd = false)
            : base(items, actionBuilder)
        {
            _state = state;
            _changeStateOnEnd = changeStateOnEnd;
        }

        protected override AbstractIntervalAction GetAction(int index, ControlNode obj)
        {
            // The state machine is handed over as a lambda, so ChangeStateAction reads it rather
            // than this method. The index argument is ignored.
            return new ChangeStateAction(_state, () => obj.StateMachine, _changeStateOnEnd);
        }
    }
}
