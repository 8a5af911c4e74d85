/*
 * Detects a feature respin by running FeatureRespinCountCommand on the response and checking that
 * its count is positive.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Respin;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class FeatureRespinDetectorCommand : ICommandWithResult<bool>
	{
		private readonly SpinResponseEx _responseEx;

		public FeatureRespinDetectorCommand(SpinResponseEx responseEx)
		{
			_responseEx = responseEx;
		}

		public void Execute()
		{
			// A new count command is built on every Execute, so runs share no state.
			Result = new FeatureRespinCountCommand(_responseEx).GetCommandResult() > 0;
		}

		public bool Result { get; private set; }
	}
}
