/*
 * Leaves Stop for the end of free spins when the response is not a bonus, not a scatter and not
 * collapsing, has no free spins left, and the previous response had some.
 */
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Transitions
{
    internal class StopToEndFreeSpinsWithoutCollapsing<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponseEx
    {
        public StopToEndFreeSpinsWithoutCollapsing(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // PreviousResponse is read without a null check, so this test expects a previous
            // response to exist whenever Stop evaluates it.
            return !re.Response.IsBonus && !re.Response.IsScatter && !re.Response.IsCollapsing && re.Response.FreeSpins.Count == 0 && PreviousResponse.FreeSpins.Count > 0;
        }
    }
}
