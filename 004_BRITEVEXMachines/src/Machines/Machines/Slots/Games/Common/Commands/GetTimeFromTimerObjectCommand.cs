/*
 * Reads how long a named timer node's state lasts, in milliseconds, by finding the node under a
 * parent container and taking the duration of the given state's enter action. When the node is not
 * found under the parent, the search is repeated once from the parent's own parent.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class GetTimeFromTimerObjectCommand : ICommandWithResult<int>
    {
        private int _result;
        private readonly ContainerNode _parent;
        private readonly string _timerObjectName;
        private readonly string _timerStateName;

        public GetTimeFromTimerObjectCommand(ContainerNode parent, string timerObjectName, string timerStateName = "play")
        {
            _parent = parent;
            _timerObjectName = timerObjectName;
            _timerStateName = timerStateName;
        }

        public void Execute()
        {
            // Breadth-first search for a control node with the given name inside the parent
            // container.
            var reelTimerNode = _parent.BfSearch<ControlNode>(_timerObjectName);
            if (reelTimerNode == null && _parent.Parent != null)
            {
                reelTimerNode = _parent.Parent.BfSearch<ControlNode>(_timerObjectName);
            }

            // The state searched for is "play" unless the caller passed another name.
            _result = reelTimerNode.StateMachine.FindStateById(_timerStateName).EnterAction.DurationInMilliseconds;
        }

        public int Result
        {
            get
            {
                return _result;
            }
        }
    }
}
