/*
 * Response transition for continuing gift free spins: the response is a gift but not a begin, and
 * either it or the previous response has spins left.
 */
namespace ReelsEngine.BaseGame.StateMachine.Transitions
{
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.Events;
    using ReelsEngine.BaseGame.StateMachine.States;
    using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

    using Evtero.States;

    public class MakeRequestToStopGift<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public MakeRequestToStopGift(AbstractState targetState, ResponseHolder<TResponse> responseHolder) 
			: base(targetState, responseHolder)
		{
		}
		/// <summary>
		/// For example, previous 1 and current 0 still passes. PreviousResponse must be set because
		/// it is read directly. This differs from MakeRequestToStopFreeSpin only in IsGift.
		/// </summary>
		protected override bool ResponseEventTest (ResponseEvent<TResponse> re)
		{
            return (!re.Response.FreeSpins.IsBegin && re.Response.FreeSpins.IsGift) &&
                     (re.Response.FreeSpins.Count > 0 || PreviousResponse.FreeSpins.Count > 0);
		}
	}
}
