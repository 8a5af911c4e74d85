/*
 * Sends a regular spin to Respin whenever the response has at least one win line. A response with
 * zero win lines never passes this test.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Transitions
{
    public class RegularSpinToRespin<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        public RegularSpinToRespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.WinLines.Count > 0;
        }
    }
}
