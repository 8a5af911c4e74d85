/*
 * Detects the last free spin: the current response has no free spins left, while the previous one
 * still had at least one.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class IsLastFreeSpinsDetectorCommand : ICommandWithResult<bool>
	{
		private readonly SpinResponseEx _currentResponse;
		private readonly SpinResponseEx _previousResponse;

		public IsLastFreeSpinsDetectorCommand(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
		{
			_currentResponse = currentResponse;
			_previousResponse = previousResponse;
		}

		public void Execute()
		{
			// A null previous response, as on a session's first spin, gives false without reading
			// its FreeSpins.
			Result = _currentResponse.FreeSpins.Count == 0 && _previousResponse != null && _previousResponse.FreeSpins.Count > 0;
		}

		public bool Result { get; private set; }
	}
}
