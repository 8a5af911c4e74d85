/*
 * A transition taken when a non-scatter, non-gift response has zero free spins while the previous
 * response still had some, so a free spin run has just ended. It posts nothing afterwards.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class BonusToEndFreeSpin<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {

        public BonusToEndFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // PreviousResponse comes from the holder, not the event. When there is no previous
            // response, the null check makes the test fail.
            return !re.Response.IsScatter && PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 &&
                re.Response.FreeSpins.Count == 0 && !re.Response.FreeSpins.IsGift;
        }
    }
}
