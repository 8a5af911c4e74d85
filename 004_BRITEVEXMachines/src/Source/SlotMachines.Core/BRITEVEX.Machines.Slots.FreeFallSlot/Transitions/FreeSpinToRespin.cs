/*
 * Transition from a free spin to Respin. It reacts to a spin event rather than a response event,
 * and reads both responses from the shared response holder.
 */
using Evtero.Events;
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Transitions
{
    internal class FreeSpinToRespin<TResponse> : AbstractTransition, IResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> responseHolder;

        public FreeSpinToRespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
        {
            this.responseHolder = responseHolder;

            TargetState = targetState;
        }

        protected override bool EventTest(Event e)
        {
            // The transition fires only when the current response has at least one win line and
            // the previous response exists, still had free spins and was not a gift. The null
            // check on PreviousResponse runs before its FreeSpins are read.
            return e is SpinEvent && CurrentResponse.WinLines.Count > 0 && PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 && !PreviousResponse.FreeSpins.IsGift;
        }

        public TResponse CurrentResponse
        {
            get { return responseHolder.CurrentResponse; }
        }

        public TResponse PreviousResponse
        {
            get { return responseHolder.PreviousResponse; }
        }
    }
}
