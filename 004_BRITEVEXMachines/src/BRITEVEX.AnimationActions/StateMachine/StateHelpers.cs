/*
 * Sends a control node to a named state, converting the name to a FastString; a null node is
 * ignored.
 */
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.StateMachine
{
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
