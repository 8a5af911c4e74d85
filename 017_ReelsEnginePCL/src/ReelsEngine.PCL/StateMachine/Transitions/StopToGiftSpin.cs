/*
 * Repost transition for continuing gift free spins after a stop: no bonus or scatter, spins left,
 * a gift, and not a begin. When it is taken, it reposts a SpinEvent.
 */
namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.Events;
    using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

    using Evtero.States;
    using Evtero.Events;

    public class StopToGiftSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public StopToGiftSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) 
			: base(targetState, responseHolder)
		{
		}

		protected override void RepostEvent ()
		{
			StateMachine.PostEvent(new SpinEvent());
		}

		/// <summary>
		/// With IsBegin set, this fails and StopToBeginGiftSpin can pass instead. This differs from
		/// StopToFreeSpin only in IsGift.
		/// </summary>
		protected override bool ResponseEventTest (ResponseEvent<TResponse> re)
		{
            return !re.Response.IsBonus && !re.Response.IsScatter && !re.Response.FreeSpins.IsBegin && re.Response.FreeSpins.IsGift && re.Response.FreeSpins.Count > 0;
		}
	}
}
