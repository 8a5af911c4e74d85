using Evtero.Events;
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;

namespace ReelsEngine.BaseGame.StateMachine.Transitions.Infra
{
    /// <summary>
    /// A base for transitions that fire only on a ResponseEvent of the matching response type that
    /// passes a subclass test. It exposes the current and previous responses from the shared holder
    /// so that tests can compare the new response with the one before it. Unlike
    /// RepostResponseTransition, it posts nothing after finishing.
    /// </summary>
    public abstract class ResponseTransition<TResponse> : AbstractTransition, IResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> _responseHolder;

        protected ResponseTransition(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
        {
            _responseHolder = responseHolder;
            TargetState = targetState;
        }

        public TResponse CurrentResponse
        {
            get { return _responseHolder.CurrentResponse; }
        }

        public TResponse PreviousResponse
        {
            get { return _responseHolder.PreviousResponse; }
        }

        protected override bool EventTest(Event e)
        {
            // Other events, including ResponseEvents for a different response type, fail the cast
            // and return false without calling ResponseEventTest.
            ResponseEvent<TResponse> ev = e as ResponseEvent<TResponse>;
            return ev != null && ResponseEventTest(ev);
        }

        protected abstract bool ResponseEventTest(ResponseEvent<TResponse> re);
    }
}
