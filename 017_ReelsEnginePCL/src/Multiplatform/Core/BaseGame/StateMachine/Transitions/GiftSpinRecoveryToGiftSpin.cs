/*
 * A transition taken on a ResponseEvent with free spins left. After it finishes, it posts a
 * SpinEvent, which transitions such as GiftSpinToMakeRequest accept.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class GiftSpinRecoveryToGiftSpin<TResponse> : RepostResponseTransition<TResponse>
        where TResponse : SpinResponse
    {

        public GiftSpinRecoveryToGiftSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override void RepostEvent()
        {
            StateMachine.PostEvent(new SpinEvent());
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // The test is the same as in FreeSpinRecoveryToFreeSpin, and IsGift is not checked.
            return re.Response.FreeSpins.Count > 0;
        }
    }
}
