/*
 * Ends the respin chain by moving to Stop in three cases: free spins have just run out, free spins
 * are beginning, or the response is a bonus.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Transitions
{
    internal class RespinToStop<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        public RespinToStop(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // The first case needs a previous response. For example, previous with 1 free spin and
            // current with 0 passes. Without a previous response, only the IsBegin and IsBonus
            // checks can pass.
            return (PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 && re.Response.FreeSpins.Count == 0) || re.Response.FreeSpins.IsBegin || re.Response.IsBonus;
        }
    }
}
