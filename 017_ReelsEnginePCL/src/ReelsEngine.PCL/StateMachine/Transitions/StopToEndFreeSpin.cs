/*
 * Response transition for the end of a non-gift free spin run: no bonus, no scatter and no spins
 * left, while the previous response had spins and was not a gift.
 */
namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.Events;
    using ReelsEngine.BaseGame.StateMachine.States;
    using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

    using Evtero.States;

    public class StopToEndFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public StopToEndFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) 
			: base(targetState, responseHolder)
		{
		}

		/// <summary>
		/// The PreviousResponse null check short-circuits, so a missing previous response fails the
		/// test instead of throwing.
		/// </summary>
		protected override bool ResponseEventTest (ResponseEvent<TResponse> re)
		{
			return !re.Response.IsBonus && !re.Response.IsScatter && (re.Response.FreeSpins.Count == 0 && PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 && (!PreviousResponse.FreeSpins.IsGift));
		}
	}
}
