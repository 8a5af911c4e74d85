/*
 * A repost transition taken when the response is neither a bonus nor a scatter. Unlike the other
 * repost transitions here, it does not override RepostEvent.
 */
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
    public class EndRespinsToIdle<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponseEx
    {
        public EndRespinsToIdle(Evtero.States.AbstractState targetState, ReelsEngine.BaseGame.StateMachine.ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // Both flags must be false, so a response with IsBonus or IsScatter set stays out of
            // this path.
            return !re.Response.IsBonus && !re.Response.IsScatter;
        }
    }
}
