/*
 * Waits for a node's state machine to reach one state and then changes it to another, as a
 * two-step series. Blank names or a null node are rejected at construction. The state machine is
 * obtained through lambdas, so the node's current machine is used when each step runs.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions {
    public class WaitAndChangeStateAction : BaseAction {
        private readonly ControlNode _node;
        private readonly bool _doActionOnEnd;
        private readonly string _changeStateName;
        private readonly string _waitStateName;

        public WaitAndChangeStateAction(string waitStateName, string changeStateName, ControlNode node, bool doActionOnEnd = true) {
            if (string.IsNullOrWhiteSpace(waitStateName) || string.IsNullOrWhiteSpace(changeStateName) || node == null) {
                throw new ArgumentNullException($"Arguments can't be 'empty' or 'null'");
            }
            _waitStateName = waitStateName;
            _changeStateName = changeStateName;
            _node = node;
            _doActionOnEnd = doActionOnEnd;
        }

        protected override AbstractIntervalAction Build() {
            // The change step starts only after the wait step completes.
            return new SeriesAction(
                new WaitStateAction(_waitStateName, new StateMachineSource(() => _node.StateMachine)),
                new ChangeStateAction(_changeStateName, () => _node.StateMachine, _doActionOnEnd)
            );
        }
    }
}
