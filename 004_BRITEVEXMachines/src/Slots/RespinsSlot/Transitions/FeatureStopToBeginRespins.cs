/*
 * Transition from Stop to BeginRespins that compares the CURRENT respin counts of the incoming and
 * previous responses.
 */
using Evtero.Fsm;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Respin;
using BRITEVEX.Machines.Slots.Utility;

namespace BRITEVEX.Machines.Slots.RespinsSlot.Transitions
{
	internal class FeatureStopToBeginRespins<TResponse> : StopToBeginRespins<TResponse> where TResponse : SpinResponseEx
	{
		public FeatureStopToBeginRespins(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			var currentReSpinCount = new FeatureRespinCountCommand(re.Response, "CURRENT", 0).GetCommandResult();
			var previousReSpinCount =
				new FeatureRespinCountCommand(PreviousResponse, "CURRENT", 0).GetCommandResult();

			// Fires when the current count is above zero and either no previous response exists or
			// the count did not drop. Example: previous 2 with current 2 or 4 fires, previous 3
			// with current 1 does not, and current 0 never fires.
			return (currentReSpinCount > 0 &&
				(PreviousResponse == null || (currentReSpinCount >= previousReSpinCount)));
		}
	}
}
