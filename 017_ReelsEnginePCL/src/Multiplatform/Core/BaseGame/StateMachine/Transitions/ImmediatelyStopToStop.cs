/*
 * A transition that fires on a StopEvent. It overrides EventTest, so the ResponseEvent filter
 * inherited from ResponseTransition is bypassed.
 */
using Evtero.Events;
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    public class ImmediatelyStopToStop<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {

        public ImmediatelyStopToStop(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        /// <summary>
        /// Only StopEvent or its subtypes pass; ResponseEvents are rejected here.
        /// </summary>
        protected override bool EventTest(Event e)
        {
            bool valid = false;

            StopEvent spin = e as StopEvent;
            if(spin != null)
            {
                valid = true;
            }

            return valid;
        }

        /// <summary>
        /// Required by the abstract base, but this class's EventTest never calls it.
        /// </summary>
        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return true;
        }
    }
}
