/*
 * Decides whether the current response belongs to free-spin play, including the spin that used up
 * the last free spin.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class IsFreeSpinsDetectorCommand : ICommandWithResult<bool>
	{
		private bool _result;
		protected readonly SpinResponseEx CurrentResponse;
		protected readonly SpinResponseEx PreviousResponse;

		public IsFreeSpinsDetectorCommand(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
		{
			CurrentResponse = currentResponse;
			PreviousResponse = previousResponse;
		}

		public void Execute()
		{
			// True when the total is positive, or when no free spins remain now but the previous
			// response had some; the second case covers the final spin even if its total is 0.
			_result = CurrentResponse.TotalFreeSpins > 0 || (PreviousResponse != null && (CurrentResponse.FreeSpins.Count == 0 && PreviousResponse.FreeSpins.Count > CurrentResponse.FreeSpins.Count));
		}

		public bool Result => _result;
	}
}
