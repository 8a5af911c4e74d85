/*
 * A transition taken on a ResponseEvent whose response has IsBonus set, with no repost afterwards.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class InitToBonusRecovery<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        public InitToBonusRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        /// <summary>
        /// The parameter is named e, but it is the already-cast ResponseEvent, and the base null
        /// check keeps it from being null here.
        /// </summary>
        protected override bool ResponseEventTest(ResponseEvent<TResponse> e)
        {
            return e.Response.IsBonus;
        }
    }
}
