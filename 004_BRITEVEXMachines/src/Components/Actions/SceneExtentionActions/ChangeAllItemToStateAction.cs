/*
 * Creates one ChangeStateAction per node, each moving that node's state machine to the same state.
 * The action builder combines them, and changeStateOnEnd is passed through to each one.
 */
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions
{
    public class ChangeAllItemToStateAction : GeneratorActionBase
    {
        private readonly string _state;
        private readonly bool _changeStateOnEnd;

        public ChangeAllItemToStateAction(AbstractNode[] items, IActionBuilder actionBuilder, string state, bool changeStateOnEnd = false) : base(items, actionBuilder)
        {
            _state = state;
            _changeStateOnEnd = changeStateOnEnd;
        }

        protected override AbstractIntervalAction GetAction(int index, AbstractNode obj)
        {
            // The cast to ControlNode sits inside the delegate, so it happens when
            // ChangeStateAction calls the delegate, not while the actions are generated.
            return new ChangeStateAction(_state, () => ((ControlNode)obj).StateMachine, _changeStateOnEnd);
        }
    }
}
