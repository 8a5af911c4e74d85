/*
 * Repost transition that accepts only a StopEvent and any response. Its repost step posts a new
 * StopEvent to the state machine.
 */
namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.Events;
    using ReelsEngine.BaseGame.StateMachine.States;
    using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

    using Evtero.States;
    using Evtero.Events;

    public class StopToImmediatelyStop<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public StopToImmediatelyStop(AbstractState targetState, ResponseHolder<TResponse> responseHolder) 
			: base(targetState, responseHolder)
		{
		}
		protected override void RepostEvent ()
		{
			StateMachine.PostEvent(new StopEvent());
		}
		/// <summary>
		/// The event filter is overridden so that only StopEvent instances pass.
		/// </summary>
		protected override bool EventTest (Event e)
		{
            if (e is StopEvent)
            {
                return true;
            }
            return false;
		}
		/// <summary>
		/// Response content is not examined, so the event type alone decides.
		/// </summary>
		protected override bool ResponseEventTest (ResponseEvent<TResponse> re)
		{
			return true;
		}
	}
}
