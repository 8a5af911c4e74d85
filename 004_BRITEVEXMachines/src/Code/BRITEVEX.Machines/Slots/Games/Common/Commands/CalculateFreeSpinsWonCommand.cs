/*
 * Computes how many free spins the current spin response added compared with the previous one;
 * callers run Execute and then read Result.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class CalculateFreeSpinsWonCommand : ICommandWithResult<int>
	{
		private readonly SpinResponseEx _currentResponse;
		private readonly SpinResponseEx _previousResponse;
		private readonly Func<int, bool> _isQuantityChangedFunc;

		public CalculateFreeSpinsWonCommand(SpinResponseEx currentResponse, SpinResponseEx previousResponse, Func<int, bool> isQuantityChangedFunc)
		{
			_currentResponse = currentResponse;
			_previousResponse = previousResponse;
			_isQuantityChangedFunc = isQuantityChangedFunc;
		}

		public void Execute()
		{
			var freeSpins = 0;
			var previousQuantity = (_previousResponse == null) ? 0 : _previousResponse.FreeSpins.Count;
			var quantity = _currentResponse.FreeSpins.Count - previousQuantity;

			// If the predicate rejects the difference, Result stays 0. When TotalFreeSpins exceeds
			// the listed entries, one extra spin is counted. Example: previous 2 entries, current
			// 5, TotalFreeSpins 6 gives quantity 3; the predicate accepts it, so the result is 4.
			if (_isQuantityChangedFunc(quantity))
			{
				freeSpins = _currentResponse.TotalFreeSpins > _currentResponse.FreeSpins.Count ? quantity + 1 : quantity;
			}

			Result = freeSpins;
		}

		public int Result { get; private set; }
	}
}
