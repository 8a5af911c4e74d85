/*
 * A transition that accepts any SpinEvent, including subtypes, and rejects every other event.
 * Events.SpinEvent resolves through the enclosing namespace to the same type the other
 * make-request transitions use.
 */
using Evtero.Events;
using Evtero.States;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class GiftSpinToMakeRequest : AbstractTransition
    {
        public GiftSpinToMakeRequest(AbstractState targetState)
        {
            TargetState = targetState;
        }

        protected override bool EventTest(Event e)
        {
            bool valid = false;

            Events.SpinEvent spin = e as Events.SpinEvent;
            if (spin != null)
            {
                valid = true;
            }

            return valid;
        }
    }
}
