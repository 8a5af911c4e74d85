/*
 * A response transition that fires when both the previous and the current responses report
 * respins, meaning the session continues.
 */
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
    public class MakeRequestToStopRespins<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponseEx
    {
        public MakeRequestToStopRespins(Evtero.States.AbstractState targetState, ReelsEngine.BaseGame.StateMachine.ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // For example, previous 2 and current 1 fires. If either count is 0 or negative, the
            // transition is not taken.
            return re.Response.RespinCount > 0 && PreviousResponse.RespinCount > 0;
        }
    }
}
