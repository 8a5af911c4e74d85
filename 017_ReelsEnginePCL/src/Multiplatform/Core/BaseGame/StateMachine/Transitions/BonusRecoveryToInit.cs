/*
 * A transition taken on a ResponseEvent whose response is not a bonus. After it finishes, the
 * inherited RepostEvent posts a ResponseEvent with the holder's current response so that the next
 * state can react to it.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class BonusRecoveryToInit<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {

        public BonusRecoveryToInit(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return !re.Response.IsBonus;
        }
    }
}
