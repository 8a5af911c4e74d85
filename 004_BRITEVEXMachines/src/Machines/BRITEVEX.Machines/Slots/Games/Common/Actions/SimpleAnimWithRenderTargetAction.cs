/*
 * Builds a two-phase action for a group of item nodes and one render target node. Phase one runs
 * WaitAllItemToStateAction on the items with the item animation state, alongside WaitStateAction
 * on the render target's state machine with its own state. Phase two starts only after both
 * finish. It runs ChangeAllItemToStateAction to the static state, alongside a change of the render
 * target to "default".
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions {
    public class SimpleAnimWithRenderTargetAction : BaseAction {
        private readonly ControlNode[] _items;
        private readonly ControlNode _renderTarget;
        private readonly string _rtAnimState;
        private readonly string _itemAnimState;
        private readonly string _itemStaticState;
        private readonly bool _goToStaticAtTheEnd;

        public SimpleAnimWithRenderTargetAction(string itemAnimState, string itemStaticState, string rtAnimState,
            ControlNode renderTarget, bool goToStaticAtTheEnd, params ControlNode[] items) {
            _items = items;
            _renderTarget = renderTarget;
            _itemAnimState = itemAnimState;
            _itemStaticState = itemStaticState;
            _rtAnimState = rtAnimState;
            _goToStaticAtTheEnd = goToStaticAtTheEnd;
        }

        protected override AbstractIntervalAction Build() {
            return new SeriesAction(
                new AbstractIntervalAction[] {
                    new ParallelInterval(
                        new WaitAllItemToStateAction(_items, ParallelActionBuilder.CreateActionBuilder(), _itemAnimState),
                        new WaitStateAction(_rtAnimState, new StateMachineSource(() => _renderTarget.StateMachine))
                    ),
                    new ParallelInterval(
                        new ChangeAllItemToStateAction(_items, ParallelActionBuilder.CreateActionBuilder(), _itemStaticState, _goToStaticAtTheEnd),
                        new ChangeStateAction("default", () => _renderTarget.StateMachine, _goToStaticAtTheEnd)
                    )
                }
            );
        }
    }
}
