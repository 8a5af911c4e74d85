/*
 * Detects free spins added during a running free-spin session by comparing the current response
 * with the previous one.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class IsAdditionalFreeSpinsDetectorCommand : ICommandWithResult<bool>
	{
		private readonly SpinResponseEx _currentResponse;
		private readonly SpinResponseEx _previousResponse;

		public IsAdditionalFreeSpinsDetectorCommand(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
		{
			_currentResponse = currentResponse;
			_previousResponse = previousResponse;
		}

		public bool Result { get; private set; }

		public void Execute()
		{
			// All four must hold: a previous response exists, it still had free spins, the total
			// changed, and the mode is unchanged; e.g. totals 10 then 15 in the same mode give
			// true.
			Result = _previousResponse != null &&
			         _previousResponse.FreeSpins.Count > 0 &&
			         _currentResponse.TotalFreeSpins != _previousResponse.TotalFreeSpins &&
			         _previousResponse.FreeSpinModeId == _currentResponse.FreeSpinModeId;
		}
	}
}
