using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Scene.V3;

namespace Evtero.Ext.Utils
{
    /// <summary>Short builders of the interval actions animations are made of.</summary>
    public static class Act
    {
        /// <summary>Runs the code once, when the action is reached.</summary>
        public static AbstractIntervalAction Code(Action code)
        {
            return new FuncAction(code);
        }

        public static AbstractIntervalAction Wait(float milliseconds)
        {
            return new EmptyAction(milliseconds);
        }

        /// <summary>Sends the state's event to the node when reached (also as the node's extension, as the machines' stop actions call it).</summary>
        public static AbstractIntervalAction ChangeState(this ControlNode node, string state)
        {
            return new FuncAction(() => node.PostStateMachineEvent(state));
        }

        /// <summary>Sends the state's event to each of the nodes when reached.</summary>
        public static AbstractIntervalAction ChangeState(IEnumerable<ControlNode> nodes, string state)
        {
            var all = nodes.ToList();
            return new FuncAction(() =>
            {
                foreach (var node in all)
                    node.PostStateMachineEvent(state);
            });
        }

        /// <summary>Sends the state's event, then lasts as long as entering that state runs.</summary>
        public static AbstractIntervalAction ChangeStateAndWait(this ControlNode node, string state)
        {
            return new SequenceAction(ChangeState(node, state), Wait(node.FindStateDuration(state)));
        }

        /// <summary>Shows the number (comma separated) on the node's texts when reached.</summary>
        public static AbstractIntervalAction Text(AbstractNode node, long value)
        {
            return new FuncAction(() => node.ChangeText(value));
        }

        /// <summary>Moves the node onto <paramref name="to"/>'s place over <paramref name="duration"/> ms, first setting it on <paramref name="from"/>'s place when given.</summary>
        public static AbstractIntervalAction Move(AbstractNode node, AbstractNode to, float duration = 0, AbstractNode from = null)
        {
            return node.GetMoveAction(to, (int)duration, from);
        }
    }
}
