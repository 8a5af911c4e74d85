/*
 * Transition that fires on a BonusEvent and accepts any response.
 */
namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.Events;
    using ReelsEngine.BaseGame.StateMachine.States;
    using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

    using Evtero.States;
    using Evtero.Events;

    public class MakeRequestToBonus<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public MakeRequestToBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder) 
			: base(targetState, responseHolder)
		{
		}

		/// <summary>
		/// The event filter is overridden so that only BonusEvent instances pass.
		/// </summary>
		protected override bool EventTest (Event e)
		{
            return e is BonusEvent;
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
