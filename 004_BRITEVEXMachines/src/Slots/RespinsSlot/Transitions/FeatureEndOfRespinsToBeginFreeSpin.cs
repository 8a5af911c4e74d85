/*
 * Transition from EndOfRespins to BeginFreeSpins that fires on the first response after a respin
 * run when that response also starts free spins.
 */
using Evtero.Fsm;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
	public class FeatureEndOfRespinsToBeginFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponseEx
	{
		public FeatureEndOfRespinsToBeginFreeSpin(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// All three must hold. Example: previous detected true, current false and IsBegin true
			// fires; a current response that still carries respins does not.
			return !new FeatureRespinDetectorCommand(re.Response).GetCommandResult() &&
					new FeatureRespinDetectorCommand(PreviousResponse).GetCommandResult() &&
					re.Response.FreeSpins.IsBegin;
		}
	}
}
