using System;

namespace BRITEVEX.Machines
{
	public class BetCalculator
	{
		private readonly BetManager _betManager;
		public BetCalculator(BetManager betManager)
		{
			_betManager = betManager;
		}

		public bool AdjustTotalBetTo(double value)
		{
			var lineIndex = _betManager.CurrentLinesIndex;
			var betIndex = _betManager.CurrentBetIndex;
			var multiplierIndex = _betManager.CurrentMultiplierIndex;
			Func<int, int, int, double> totalBet = (b, l, m) => _betManager.BetsFeatures[b].Value *
				_betManager.Lines[l] * _betManager.MultipliersFeatures[m].Value;

			if (!TryIncreaseFeature(Features.Bet, ref betIndex, i => totalBet(i, lineIndex, multiplierIndex), value)
				&& !TryIncreaseFeature(Features.Lines, ref lineIndex, i => totalBet(betIndex, i, multiplierIndex), value)
				&& !TryIncreaseFeature(Features.Multiplier, ref multiplierIndex, i => totalBet(betIndex, lineIndex, i), value))
			{
				return false;
			}

			_betManager.SetLines(_betManager.Lines[lineIndex], true);
			_betManager.SetBet(_betManager.BetsFeatures[betIndex].Id);
			_betManager.SetMultiplier(_betManager.MultipliersFeatures[multiplierIndex].Id);
			return true;
		}

		// The newer balance checks' name for lowering the total bet to what the balance covers.
		public bool DecreaseTotalBetTo(double value)
		{
			return AdjustTotalBetTo(value);
		}

		private bool TryIncreaseFeature(Features feature, ref int index, Func<int, double> totalBet, double value)
		{
			if ((_betManager.SupportedFeatures & feature) == feature)
			{
				while (index > 0)
				{
					index--;
					if (totalBet(index) <= value)
						return true;
				}
			}
			return false;
		}
	}
}
