/*
 * A transition taken on a response that is neither a bonus nor a scatter and has zero free spins,
 * with no repost. Unlike BonusToEndFreeSpin, it ignores both the previous response and IsGift.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class GiftToEndFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {

        public GiftToEndFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return !re.Response.IsBonus && !re.Response.IsScatter && re.Response.FreeSpins.Count == 0;
        }

    }
}
