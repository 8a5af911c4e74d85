/*
 * Transition from RespinsRecovery to Respins that fires whenever FeatureRespinDetectorCommand
 * returns true for the incoming response; PreviousResponse is left unchecked.
 */
using Evtero.Fsm;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
	internal class FeatureRespinsRecoveryToRespin<TResponse> : RespinsRecoveryToRespin<TResponse> where TResponse : SpinResponseEx
	{
		public FeatureRespinsRecoveryToRespin(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			return new FeatureRespinDetectorCommand(re.Response).GetCommandResult();
		}
	}
}
