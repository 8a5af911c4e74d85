/*
 * Creates a parallel wait over several control nodes, one WaitStateAction per node, each waiting
 * on that node's state machine for an event id. One overload uses the same event for every node.
 * The other pairs events with nodes by position.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public static class WaitAllAction
    {
        public static ParallelInterval Build(string eventId, IEnumerable<ControlNode> nodes)
        {
            var stateAction = new List<WaitStateAction>();
            foreach (var node in nodes)
            {
                // A local copy is taken so that each lambda captures its own node.
                var item = node;
                stateAction.Add(new WaitStateAction(eventId, new StateMachineSource(() => item.StateMachine)));
            }

            return new ParallelInterval(stateAction);
        }

        public static ParallelInterval Build(IEnumerable<string> eventIds, IEnumerable<ControlNode> nodes)
        {
            var nodesEnum = nodes.GetEnumerator();
            var enumEvents = eventIds.GetEnumerator();
            var stateAction = new List<WaitStateAction>();
            // Pairs nodes and event ids by position and stops at the shorter sequence. With three
            // nodes and two event ids, the third node gets no wait.
            while (nodesEnum.MoveNext() && enumEvents.MoveNext())
            {
                // Captured per iteration so each lambda reads its own node's state machine.
                var item = nodesEnum.Current;
                stateAction.Add(new WaitStateAction(enumEvents.Current, new StateMachineSource(() => item.StateMachine)));
            }

            return new ParallelInterval(stateAction);
        }
    }
}
