/*
 * A plain transition that accepts any event, so any event tested at its source state moves the
 * machine to the target.
 */
using Evtero.Events;
using Evtero.States;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
    public class RespinsToMakeRequest : AbstractTransition
    {
        public RespinsToMakeRequest(AbstractState targetState)
        {
            TargetState = targetState;
        }

        protected override bool EventTest(Event e)
        {
            return true;
        }  
    }
}
