/*
 * A base for transitions that fire on a ResponseEvent of the matching response type when a
 * subclass test accepts it, and that post another event after finishing. By default, the posted
 * event is a new ResponseEvent wrapping the holder's current response, so the next state receives
 * that response again. Subclasses may override RepostEvent to post something else, such as a
 * SpinEvent.
 */
using Evtero.Events;
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.Events;

namespace ReelsEngine.BaseGame.StateMachine.Transitions.Infra
{
    public abstract class RepostResponseTransition<TResponse> : RepostTransition, IResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> _responseHolder;

        protected RepostResponseTransition(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState)
        {
            _responseHolder = responseHolder;
        }

        public TResponse CurrentResponse
        {
            get { return _responseHolder.CurrentResponse; }
        }

        public TResponse PreviousResponse
        {
            get { return _responseHolder.PreviousResponse; }
        }

        protected override void RepostEvent()
        {
            // CurrentResponse is read at repost time rather than taken from the triggering event,
            // so this posts whatever the holder holds once the transition has finished.
            StateMachine.PostEvent(new ResponseEvent<TResponse>(CurrentResponse));
        }

        protected override bool EventTest(Event e)
        {
            // The as-cast rejects other events, and ResponseEvents with a different type argument,
            // before the subclass test runs, so ResponseEventTest never receives null.
            ResponseEvent<TResponse> ev = e as ResponseEvent<TResponse>;
            return ev != null && ResponseEventTest(ev);
        }

        protected abstract bool ResponseEventTest(ResponseEvent<TResponse> re);

    }
}
