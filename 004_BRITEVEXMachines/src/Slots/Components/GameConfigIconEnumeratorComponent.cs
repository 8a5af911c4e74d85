/*
 * Builds the reel strips for regular, free and gift spins from the game config, falling back to
 * the start-game response, and swaps the icon enumerator's strips as free or gift spins start and
 * stop. OnInitialize collects all three sets before base.OnInitialize, because the base reads
 * GetSpinedReels, which returns the regular set. Config strips arrive per reel and may be rotated
 * to a random start; response strips arrive per row and are transposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components
{
	public class GameConfigIconEnumeratorComponent : IconEnumeratorComponent
	{
		private List<List<int>> _regularSpinReels;
		private List<List<int>> _freeSpinReels;
		private List<List<int>> _giftSpinReels;

		public List<List<int>> RegularSpinReels
		{
			get { return _regularSpinReels; }
		}

		public List<List<int>> FreeSpinReels
		{
			get { return _freeSpinReels; }
		}

		public List<List<int>> GiftSpinReels
		{
			get { return _giftSpinReels; }
		}

		protected override void OnInitialize()
		{
			// Regular reels are collected first because CollectGiftSpinReels falls back to
			// _regularSpinReels.
			_regularSpinReels = CollectRegularSpinReels();
			_freeSpinReels    = CollectFreeSpinReels();
			_giftSpinReels    = CollectGiftSpinReels();

			base.OnInitialize();
		}

		protected override void OnStart()
		{
			base.OnStart();
			var slotSteteProvider = GameEnvironment.SlotState;
			// No handlers are attached when neither free nor gift reels exist; OnStop checks the
			// same condition so subscriptions stay paired.
			if (_freeSpinReels == null && _giftSpinReels == null)
			{
				return;
			}
			slotSteteProvider.StopFreeSpins += OnStopFreeSpins;
			if (_freeSpinReels != null)
			{
				slotSteteProvider.StartGeneralFreeSpins += OnStartFreeSpins;
			}
			if (_giftSpinReels != null)
			{
				slotSteteProvider.StartGiftFreeSpins += OnStartGiftSpins;
			}
		}

		protected override void OnStop()
		{
			base.OnStop();
			if (_freeSpinReels == null && _giftSpinReels == null)
			{
				return;
			}
			var slotSteteProvider = GameEnvironment.SlotState;
			slotSteteProvider.StopFreeSpins -= OnStopFreeSpins;
			if (_freeSpinReels != null)
			{
				slotSteteProvider.StartGeneralFreeSpins -= OnStartFreeSpins;
			}
			if (_giftSpinReels != null)
			{
				slotSteteProvider.StartGiftFreeSpins -= OnStartGiftSpins;
			}
		}

		protected virtual void OnStartFreeSpins(SpinResponseEx response)
		{
			GameEnvironment.IconEnumerator.SetSpinedReels(_freeSpinReels);
		}

		protected virtual void OnStartGiftSpins(SpinResponseEx response)
		{
			GameEnvironment.IconEnumerator.SetSpinedReels(_giftSpinReels);
		}

		protected virtual void OnStopFreeSpins(SpinResponseEx response)
		{
			GameEnvironment.IconEnumerator.SetSpinedReels(_regularSpinReels);
		}

		protected override List<List<int>> GetInitialReels()
		{
			return ToReelLine(StartGameResponse.InitialReels);
		}

		protected override List<List<int>> GetSpinedReels()
		{
			return _regularSpinReels;
		}

		protected virtual List<List<int>> CollectRegularSpinReels()
		{
			return PrepareReels(GameEnvironment.GameConfig.StaticConfig.SpinedReels, true) ?? ToReelLine(StartGameResponse.SpinedReels);
		}

		protected virtual List<List<int>> CollectFreeSpinReels()
		{
			return PrepareReels(GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels) ?? ToReelLine(StartGameResponse.FreeSpinsReels);
		}

		protected virtual List<List<int>> CollectGiftSpinReels()
		{
			return PrepareReels(GameEnvironment.GameConfig.GiftSpinConfig.SpinedReels) ?? _regularSpinReels;
		}

		/// <summary>
		/// Returns null for a missing or empty config so the Collect methods can fall back with ??.
		/// </summary>
		protected virtual List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
		{
			if (reels == null || reels.Length == 0)
			{
				return null;
			}

			var reelShift = new int[Params.SlotColumns];
			// add some random to reelShift
			if (applyShift)
			{
				var rnd = new Random();
				for (var i = 0; i < reelShift.Length; i++)
				{
					// Next's upper bound is exclusive, so for a 10-icon reel the shift is 0 to 8.
					reelShift[i] = rnd.Next(0, reels[i].Length - 1); // select a random position from the reel, but not the last one
					if (Params.Symbols.Count > 0)
					{
						reelShift[i] = GetSymbolShift(Params.Symbols.Select(symbol => symbol.Index).ToList(), reels[i], reelShift[i]);
					}
				}
			}

			// shifting and converting to reel lines
			var reelsCount = reels.Length;
			var resultReels = new List<List<int>>(reelsCount);
			for (var reelNumber = 0; reelNumber < reelsCount; reelNumber++)
			{
				int reelLength     = reels[reelNumber].Length;
				var columnElements = new List<int>(reelLength);

				resultReels.Add(columnElements);

				for (var reelIconNumber = 0; reelIconNumber < reelLength; reelIconNumber++)
				{
					// Each reel is rotated left by its shift: reel [7,8,9] with shift 1 becomes
					// [8,9,7].
					var shiftedReelIconNumber = (reelIconNumber + reelShift[reelNumber]) % reelLength;
					var iconIndex             = reels[reelNumber][shiftedReelIconNumber];
					columnElements.Add(iconIndex);
				}
			}
			return resultReels;
		}

		/// <summary>
		/// Scans from shift for the first adjacent pair where neither icon is a listed symbol or
		/// the two icons differ, and returns the second position of that pair. For reel [3,3,5]
		/// with symbols {3} and shift 0, pair (0,1) is two equal listed symbols, pair (1,2)
		/// differs, so 2 is returned. If no pair qualifies the result is 0.
		/// </summary>
		private int GetSymbolShift(IList<int> symbols, IList<int> reel, int shift)
		{
			var reelSize = reel.Count;
			for (var i = 0; i < reelSize; i++)
			{
				int reelPosition     = (i + shift) % reelSize;
				int nextReelPosition = (i + shift + 1) % reelSize;

				if ((!symbols.Contains(reel[reelPosition])
				     && !symbols.Contains(reel[nextReelPosition]))
				    || reel[reelPosition] != reel[nextReelPosition])
				{
					return nextReelPosition;
				}
			}
			return 0;
		}

		/// <summary>
		/// Transposes row-major reels into one list per column, taking Params.SlotColumns columns
		/// from each row: rows [[1,2],[3,4]] become [[1,3],[2,4]]. Null or empty input gives null.
		/// </summary>
		protected virtual List<List<int>> ToReelLine(List<List<int>> lineReel)
		{
			if (lineReel == null || lineReel.Count == 0)
			{
				return null;
			}

			int columnCount = Params.SlotColumns;

			var resultReels = new List<List<int>>(columnCount);
			for (var columnNumber = 0; columnNumber < columnCount; columnNumber++)
			{
				int rowCount       = lineReel.Count;
				var columnElements = new List<int>(rowCount);

				resultReels.Add(columnElements);

				for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
				{
					columnElements.Add(lineReel[rowIndex][columnNumber]);
				}
			}
			return resultReels;
		}
	}
}
