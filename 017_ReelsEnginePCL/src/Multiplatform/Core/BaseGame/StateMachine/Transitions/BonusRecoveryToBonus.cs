/*
 * A transition taken on a ResponseEvent whose response has IsBonus set; it posts nothing after
 * finishing. BonusRecoveryToInit tests the opposite case.
 */
using Evtero;
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class BonusRecoveryToBonus<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {

        public BonusRecoveryToBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsBonus;
        }
    }
}
