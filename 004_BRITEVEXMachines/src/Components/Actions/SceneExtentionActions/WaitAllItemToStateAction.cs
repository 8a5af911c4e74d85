/*
 * Creates one WaitStateAction per node, each waiting for that node's state machine to reach the
 * given state. The action builder combines the waits.
 */
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions
{
    public class WaitAllItemToStateAction : GeneratorActionBase
    {
        private readonly string _state;

        public WaitAllItemToStateAction(AbstractNode[] items, IActionBuilder actionBuilder, string state) : base(items, actionBuilder)
        {
            _state = state;
        }

        protected override AbstractIntervalAction GetAction(int index, AbstractNode obj)
        {
            // The state machine is fetched through a delegate, so it is read while waiting rather
            // than here.
            return new WaitStateAction(_state, new StateMachineSource(() => ((ControlNode)obj).StateMachine));
        }
    }
}
