/*
 * A response transition that fires when the new response still has respins. Its RepostEvent
 * override posts a fresh SpinEvent to the state machine, so the target state receives a spin to
 * act on.
 */
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
    public class BeginRespinsToRespins<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponseEx
    {
        public BeginRespinsToRespins(Evtero.States.AbstractState targetState, ReelsEngine.BaseGame.StateMachine.ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override void RepostEvent()
        {
            StateMachine.PostEvent(new SpinEvent());
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // For example, RespinCount 1 passes, while 0 or a negative count keeps the machine in
            // its current state.
            return re.Response.RespinCount > 0;
        }
    }
}
