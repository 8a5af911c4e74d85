using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.StateMachine
{
    /// <summary>Puts a V3 node's state machine into a state at once (ControlNode.ToState, by the state's name).</summary>
    public static class StateHelpers
    {
        public static void ToState(ControlNode node, string state)
        {
            if (node == null)
                return;
            node.ToState(FastString.Make(state));
        }
    }
}
