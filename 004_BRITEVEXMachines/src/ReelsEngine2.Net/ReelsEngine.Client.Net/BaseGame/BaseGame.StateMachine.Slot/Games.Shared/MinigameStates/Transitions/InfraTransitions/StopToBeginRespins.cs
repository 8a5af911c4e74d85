/*
 * A response transition that fires when the new response has respins and its count is at least the
 * previous response's count.
 */
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
    public class StopToBeginRespins<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponseEx
    {
        public StopToBeginRespins(Evtero.States.AbstractState targetState, ReelsEngine.BaseGame.StateMachine.ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var response = re.Response;

            // For example, previous 1 and current 1 fires, and previous 1 and current 3 fires too.
            // Previous 3 and current 1 fails, and a current count of 0 always fails.
            return response.RespinCount > 0 && response.RespinCount >= PreviousResponse.RespinCount;
        }
    }
}
