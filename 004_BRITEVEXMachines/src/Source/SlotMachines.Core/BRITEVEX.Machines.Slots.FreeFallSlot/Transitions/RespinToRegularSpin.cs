/*
 * Returns from Respin to the regular spin state for every response event, because its test always
 * returns true. It keeps the base repost behaviour and does not override it.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Transitions
{
    internal class RespinToRegularSpin<TResponse> : RepostResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        public RespinToRegularSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return true;
        }
    }
}
