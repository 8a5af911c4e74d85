/*
 * Factory shortcuts that wrap common scene operations in AbstractIntervalAction objects so they
 * can be put into sequences. The operations are running code, waiting, posting state-machine
 * events, setting text and moving nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Scene.V3;

namespace Evtero.Ext.Utils
{
    public static class Act
    {
        public static AbstractIntervalAction Code(Action code)
        {
            return new FuncAction(code);
        }

        public static AbstractIntervalAction Wait(float milliseconds)
        {
            return new EmptyAction(milliseconds);
        }

        public static AbstractIntervalAction ChangeState(this ControlNode node, string state)
        {
            return new FuncAction(() => node.PostStateMachineEvent(state));
        }

        public static AbstractIntervalAction ChangeState(IEnumerable<ControlNode> nodes, string state)
        {
            // The nodes are copied to a list now, so later changes to the source collection do not
            // change which nodes receive the event.
            var all = nodes.ToList();
            return new FuncAction(() =>
            {
                foreach (var node in all)
                    node.PostStateMachineEvent(state);
            });
        }

        public static AbstractIntervalAction ChangeStateAndWait(this ControlNode node, string state)
        {
            // Posts the event, then waits for the time FindStateDuration returns for that state.
            // The sequence therefore finishes only after that wait.
            return new SequenceAction(ChangeState(node, state), Wait(node.FindStateDuration(state)));
        }

        public static AbstractIntervalAction Text(AbstractNode node, long value)
        {
            return new FuncAction(() => node.ChangeText(value));
        }

        public static AbstractIntervalAction Move(AbstractNode node, AbstractNode to, float duration = 0, AbstractNode from = null)
        {
            // The duration is cut to an int before it is passed on, so 250.7 becomes 250.
            return node.GetMoveAction(to, (int)duration, from);
        }
    }
}
