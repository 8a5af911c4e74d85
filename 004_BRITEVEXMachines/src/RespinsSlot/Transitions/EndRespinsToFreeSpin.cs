/*
 * Transition taken after respins when the response continues a free-spin run that is already under
 * way, and it then posts a new SpinEvent.
 */
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
	public class EndRespinsToFreeSpin<TResponse> : RepostResponseTransition<TResponse> 
		where TResponse : SpinResponseEx
	{
		public EndRespinsToFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) :
			base(targetState, responseHolder)
		{
		}

		protected override void RepostEvent()
		{
			StateMachine.PostEvent(new SpinEvent());
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Example: Count 3 with IsBegin false, no gift and no bonus passes, but the opening
			// free-spin response with IsBegin true fails.
			return !re.Response.IsBonus &&
				!re.Response.FreeSpins.IsGift && 
				re.Response.FreeSpins.Count > 0 && 
				!re.Response.FreeSpins.IsBegin;
		}
	}
}
