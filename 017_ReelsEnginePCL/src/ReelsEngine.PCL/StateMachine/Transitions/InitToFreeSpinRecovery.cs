/*
 * Response transition whose test passes when the response has free spins left that are not a gift,
 * and the response is not a bonus.
 */
namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.Events;
    using ReelsEngine.BaseGame.StateMachine.States;
    using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

    using Evtero.States;

    public class InitToFreeSpinRecovery<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public InitToFreeSpinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder) 
			: base(targetState, responseHolder)
		{
		}
		/// <summary>
		/// Differs from InitToGiftSpinRecovery only in the IsGift check, so at most one of the two
		/// passes for a given response.
		/// </summary>
		protected override bool ResponseEventTest (ResponseEvent<TResponse> re)
		{
            return ((re.Response.FreeSpins.Count > 0) && !re.Response.FreeSpins.IsGift && !re.Response.IsBonus);
		}
	}
}
