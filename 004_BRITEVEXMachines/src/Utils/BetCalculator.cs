/*
 * Finds and applies BetManager bet, line and multiplier indices whose product, the total bet,
 * lands near a target value. AdjustTotalBetTo lowers one feature at a time through
 * TryIncreaseFeature. The other methods enumerate allowed index combinations through Combinations
 * and Range, filter them against the target and break ties in Best. Choices are written back
 * through the manager's setters, which raise its change events; the Get methods only read.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Bind;

namespace BRITEVEX.Machines
{
	public class BetCalculator : IBetCalculator
	{
		private readonly BetManager _betManager;
		public BetCalculator(BetManager betManager)
		{
			_betManager = betManager;
		}

		public bool AdjustTotalBetTo(double value)
		{
			// The search runs on copies of the current indices, so the manager changes only after
			// a pass succeeds.
			var lineIndex = _betManager.CurrentLinesIndex;
			var betIndex = _betManager.CurrentBetIndex;
			var multiplierIndex = _betManager.CurrentMultiplierIndex;
			Func<int, int, int, double> totalBet = (b, l, m) => _betManager.BetsFeatures[b].Value *
				_betManager.Lines[l] * _betManager.MultipliersFeatures[m].Value;

			// Bet is tried first, then lines, then multiplier; a failed pass leaves its index at 0
			// for the later passes. Example: bets [1,2,5] at index 2, lines [10,20] at index 1,
			// multiplier 1, value 30. Bet index 1 gives 40 and index 0 gives 20 ≤ 30, so bet 1
			// with 20 lines is applied.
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

		public bool DecreaseTotalBetTo(double value)
		{
			return AdjustTotalBetTo(value);
		}

		public void ChangeTotalBetLowerOrEqualThen(double value, bool decreaseLines = false)
		{
			var choice = ChooseLowerOrEqual(value, decreaseLines);
			if (choice != null)
				Apply(choice);
		}

		public void ChangeTotalBetHigherOrEqualThen(double value)
		{
			var choice = ChooseHigherOrEqual(value);
			if (choice != null)
				Apply(choice);
		}

		/// <summary>
		/// Range tests a set bit against (uint)Features, and that bit keeps the feature from
		/// dropping below its current index while lowering.
		/// </summary>
		public uint FeaturesThatNotDecreaseMask { get; set; }

		/// <summary>
		/// Strictly below value; if nothing is below, the smallest total is returned; with no
		/// feature data, MinTotalBet is returned.
		/// </summary>
		public double GetLowerTotalBetThen(double value)
		{
			var all = Combinations(true, true).ToList();
			if (all.Count == 0)
				return _betManager.MinTotalBet;
			var below = all.Where(c => c.TotalBet < value).ToList();
			return below.Count == 0 ? all.Min(c => c.TotalBet) : below.Max(c => c.TotalBet);
		}

		/// <summary>
		/// Lines stay at the current count; only bet and multiplier vary.
		/// </summary>
		public double GetBetForTotalBet(double totalBet)
		{
			var choice = ChooseLowerOrEqual(totalBet, false);
			return choice == null ? _betManager.CurrentBet.Value : _betManager.BetsFeatures[choice.BetIndex].Value;
		}

		public double GetLowerOrEqualTotalBetThen(double value)
		{
			var choice = ChooseLowerOrEqual(value, true);
			return choice == null ? _betManager.MinTotalBet : choice.TotalBet;
		}

		public double GetHigherOrEqualTotalBetThen(double value)
		{
			var choice = ChooseHigherOrEqual(value);
			return choice == null ? _betManager.MaxTotalBet : choice.TotalBet;
		}

		private sealed class Combination
		{
			public int BetIndex;
			public int LinesIndex;
			public int MultiplierIndex;
			public double TotalBet;
		}

		/// <summary>
		/// Returns the highest total not above value, or the smallest total if every total exceeds
		/// it; null only when a feature array is null or empty.
		/// </summary>
		private Combination ChooseLowerOrEqual(double value, bool varyLines)
		{
			var all = Combinations(varyLines, true).ToList();
			if (all.Count == 0)
				return null;
			var below = all.Where(c => c.TotalBet <= value).ToList();
			if (below.Count == 0)
				return Best(all, all.Min(c => c.TotalBet));
			return Best(below, below.Max(c => c.TotalBet));
		}

		/// <summary>
		/// Returns the lowest total at or above value, else the overall maximum; the no-decrease
		/// mask does not apply because lowering is false.
		/// </summary>
		private Combination ChooseHigherOrEqual(double value)
		{
			var all = Combinations(true, false).ToList();
			if (all.Count == 0)
				return null;
			var above = all.Where(c => c.TotalBet >= value).ToList();
			if (above.Count == 0)
				return Best(all, all.Max(c => c.TotalBet));
			return Best(above, above.Min(c => c.TotalBet));
		}

		/// <summary>
		/// Ties on totalBet go to more lines, then a higher bet. With bets [1,2], lines [1,2] and
		/// multiplier 1, a total of 2 picks 2 lines at bet 1 over 1 line at bet 2.
		/// </summary>
		private static Combination Best(System.Collections.Generic.IEnumerable<Combination> combinations, double totalBet)
		{
			return combinations.Where(c => c.TotalBet == totalBet)
				.OrderByDescending(c => c.LinesIndex)
				.ThenByDescending(c => c.BetIndex)
				.First();
		}

		private System.Collections.Generic.IEnumerable<Combination> Combinations(bool varyLines, bool lowering)
		{
			var m = _betManager;
			if (m.BetsFeatures == null || m.BetsFeatures.Length == 0 || m.Lines == null || m.Lines.Length == 0
				|| m.MultipliersFeatures == null || m.MultipliersFeatures.Length == 0)
				yield break;

			// Bet and multiplier ranges end at the level-capped index found by locating MaxBet and
			// MaxMultiplier in their arrays.
			var bets = Range(Features.Bet, m.CurrentBetIndex, Array.IndexOf(m.BetsFeatures, m.MaxBet), lowering);
			var lines = varyLines ? Range(Features.Lines, m.CurrentLinesIndex, m.Lines.Length - 1, lowering) : new[] { m.CurrentLinesIndex };
			var multipliers = Range(Features.Multiplier, m.CurrentMultiplierIndex, Array.IndexOf(m.MultipliersFeatures, m.MaxMultiplier), lowering);

			foreach (var b in bets)
				foreach (var l in lines)
					foreach (var x in multipliers)
						yield return new Combination
						{
							BetIndex = b,
							LinesIndex = l,
							MultiplierIndex = x,
							TotalBet = m.BetsFeatures[b].Value * m.Lines[l] * m.MultipliersFeatures[x].Value
						};
		}

		/// <summary>
		/// Returns only current when the feature is unsupported or maxIndex is negative. Otherwise
		/// returns 0..maxIndex, or min(current, maxIndex)..maxIndex when lowering with the mask bit
		/// set; e.g. current 3, max 5 gives 3,4,5.
		/// </summary>
		private int[] Range(Features feature, int current, int maxIndex, bool lowering)
		{
			if ((_betManager.SupportedFeatures & feature) != feature || maxIndex < 0)
				return new[] { current };
			var from = lowering && (FeaturesThatNotDecreaseMask & (uint)feature) != 0 ? Math.Min(current, maxIndex) : 0;
			return Enumerable.Range(from, maxIndex - from + 1).ToArray();
		}

		private void Apply(Combination choice)
		{
			_betManager.SetLines(_betManager.Lines[choice.LinesIndex], true);
			_betManager.SetBet(_betManager.BetsFeatures[choice.BetIndex].Id);
			_betManager.SetMultiplier(_betManager.MultipliersFeatures[choice.MultiplierIndex].Id);
		}

		/// <summary>
		/// Checks only indices below the starting one and returns true at the first whose total is
		/// ≤ value; unsupported features and index 0 return false without a check.
		/// </summary>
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
