/*
 * A response state that skips its exit entirely when the triggering event is a StopEvent. In that
 * case neither the framework exit logic nor ParamedExited runs.
 */
using Evtero.Events;
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;

namespace ReelsEngine.BaseGame.StateMachine.States
{
    public class StopState<TResponse> : ResponseState<TResponse>
        where TResponse : SpinResponse
    {

        public StopState(State parent, Evtero.FastString id, ResponseHolder<TResponse> responseHolder)
            : base(parent, id, responseHolder)
        {
        }

        protected override void OnExit(Event e)
        {
            // Any other event exits normally through ResponseState.
            if (!(e is StopEvent))
            {
                base.OnExit(e);
            }
        }

    }
}
