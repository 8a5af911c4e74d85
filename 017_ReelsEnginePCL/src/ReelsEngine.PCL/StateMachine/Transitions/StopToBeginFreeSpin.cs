/*
 * Response transition whose test passes when a response begins a non-gift free spin run and is
 * neither a bonus nor a scatter.
 */
namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.Events;
    using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

    using Evtero.States;

    public class StopToBeginFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public StopToBeginFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) 
			: base(targetState,responseHolder)
		{
		}
		/// <summary>
		/// Free spin count is not checked. The gift variant is StopToBeginGiftSpin, and the two
		/// differ only in IsGift.
		/// </summary>
		protected override bool ResponseEventTest (ResponseEvent<TResponse> re)
		{
            return !re.Response.IsBonus && !re.Response.IsScatter && re.Response.FreeSpins.IsBegin && !re.Response.FreeSpins.IsGift;
		}
	}
}
