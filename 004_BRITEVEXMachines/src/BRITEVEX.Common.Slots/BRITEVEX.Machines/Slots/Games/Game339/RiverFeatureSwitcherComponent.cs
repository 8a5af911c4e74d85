/*
 * Reads one spin response, stores its win amounts and multiplier coefficient for other components,
 * and sets FeatureType by priority. Brilliant wins whenever the surprise type is Brilliant. Random
 * Wild comes next, then Multiplier, and otherwise the feature is SurpriseTypeNothing.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
	public class RiverFeatureSwitcherComponent : FeatureSwitcherComponent
	{
		public double WinAmount;
		public double ScatterPayWinAmount;

		public int RandomMultiplierCoeficient;
		public double RandomMultiplierWinAmount;

		/// <summary>
		/// Example: surprise type 5 with win 12 and icon 13 on the reels gives Random Wild. The
		/// same spin with win 0 gives Nothing, because the multiplier check also needs type 6.
		/// Brilliant needs no win.
		/// </summary>
		public override void InitializeFeature(SpinResponseEx current)
		{
			NreSpinResult spinResult = current.AsNre().spinResult;
			int surpriseType = spinResult.surpriseType;

			WinAmount = spinResult.winAmount;
			ScatterPayWinAmount = spinResult.randomCoinsWin;
			// If the source value has a fraction, the cast drops it, so 2.5 becomes 2.
			RandomMultiplierCoeficient = (int) spinResult.randomEventMultiplier;
			// Holds the same value as WinAmount.
			RandomMultiplierWinAmount = spinResult.winAmount;

			if (surpriseType == RiverCommon.SurpriseTypeBrilliant)
			{
				FeatureType = RiverCommon.SurpriseTypeBrilliant;
				return;
			}

			var isWildFeatureAvailable = CheckWildFeatureAvailability(current.ViewReels, surpriseType, WinAmount);
			if (isWildFeatureAvailable)
			{
				FeatureType = RiverCommon.SurpriseTypeRandomWild;
				return;
			}

			var isMultiplierAvailable = CheckMultiplierFeatureAvailability(surpriseType, WinAmount);
			if (isMultiplierAvailable)
			{
				FeatureType = RiverCommon.SurpriseTypeMultiplier;
				return;
			}


			FeatureType = RiverCommon.SurpriseTypeNothing;
		}

		/// <summary>
		/// True only when the visible reels contain icon 13, the surprise type is Random Wild and
		/// the win is above zero.
		/// </summary>
		private bool CheckWildFeatureAvailability(List<List<int>> viewReels, int surpriseType, double winAmount)
		{
			var hasWildIcon = ReelsProbe.DoReelsContainSymbolWithIndex(viewReels, RiverCommon.RandomWildIconId);
			var isWildFeatureAvailable = false;

			isWildFeatureAvailable = hasWildIcon && surpriseType == RiverCommon.SurpriseTypeRandomWild && winAmount > 0;
			return isWildFeatureAvailable;
		}

		private bool CheckMultiplierFeatureAvailability(int surpriseType, double winAmount)
		{
			var isWildFeatureAvailable = false;
			isWildFeatureAvailable = surpriseType == RiverCommon.SurpriseTypeMultiplier && winAmount > 0;

			return isWildFeatureAvailable;
		}
	}
}
