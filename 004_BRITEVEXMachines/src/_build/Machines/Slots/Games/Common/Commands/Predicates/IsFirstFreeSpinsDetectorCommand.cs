/*
 * Flags the first free spin of a session.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class IsFirstFreeSpinsDetectorCommand : ICommandWithResult<bool>
	{
		private readonly SpinResponseEx _currentResponse;

		public IsFirstFreeSpinsDetectorCommand(SpinResponseEx currentResponse)
		{
			_currentResponse = currentResponse;
		}

		public void Execute()
		{
			// The remaining count equals the total, e.g. 10 of 10; the positive check rules out
			// responses where both are 0.
			Result = _currentResponse.FreeSpins.Count == _currentResponse.TotalFreeSpins && _currentResponse.FreeSpins.Count > 0;
		}

		public bool Result { get; private set; }
	}
}
