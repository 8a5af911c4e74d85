/*
 * A transition that accepts any SpinEvent, including subtypes because of the as-cast, and rejects
 * every other event. It posts nothing after finishing.
 */
using Evtero.Events;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.Events;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class IdleToMakeRequest : AbstractTransition
    {
        public IdleToMakeRequest(AbstractState targetState)
        {
            TargetState = targetState;
        }

        protected override bool EventTest(Event e)
        {
            bool valid = false;

            SpinEvent spin = e as SpinEvent;
            if(spin != null)
            {
                valid = true;
            }

            return valid;
        }
    }
}
