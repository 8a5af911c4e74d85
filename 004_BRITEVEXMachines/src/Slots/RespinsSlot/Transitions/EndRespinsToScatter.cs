/*
 * Transition that fires when the incoming response is a scatter but not a bonus, so a bonus
 * response never takes this path even when IsScatter is set.
 */
using Evtero;
using Evtero.Fsm;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.RespinsSlot.Events;
using BRITEVEX.Machines.Slots.RespinsSlot.InGame;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
	public class EndRespinsToScatter<TResponse> : RepostResponseTransition <TResponse> where TResponse : SpinResponseEx
	{
		public EndRespinsToScatter(BaseState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			return !re.Response.IsBonus && re.Response.IsScatter;
		}
	}
}
