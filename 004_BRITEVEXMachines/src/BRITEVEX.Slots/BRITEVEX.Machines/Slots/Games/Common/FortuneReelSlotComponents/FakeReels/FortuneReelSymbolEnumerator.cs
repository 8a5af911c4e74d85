/*
 * Enumerates fake-reel symbols, serving mapped winning symbols from the win tapes and every other
 * position from the spun reel strips. The base correction is disabled. Instead, each reel keeps an
 * accumulated shift that skips strip entries equal to -1. After win symbols are mapped, the recent
 * window is redrawn through GetNext.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.FakeReels
{
	public class FortuneReelSymbolEnumerator : SymbolEnumerator
	{
		/// <summary>
		/// Sized for five reels; reelIndex must stay below 5.
		/// </summary>
		private readonly int[] _accumulationShift = new int[5];

		public FortuneReelSymbolEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols,
			Func<int, int> correctFunction, int[][] symbolReels = null, bool extendedBottomCorrection = false)
			: base(reelCount, lineCount, symbols, correctFunction, symbolReels, extendedBottomCorrection)
		{
		}

		public override int GetNext(int reelIndex, uint enumerationIndex)
		{
			var index = Array.FindIndex(MappedWinIndex[reelIndex], arg => arg == enumerationIndex);
			if (index != -1)
			{
				return WinTapes[reelIndex][index];
			}

			// Falls back to the spun strip, offset by the reel's accumulated shift.
			index = GetLineIndex(reelIndex, enumerationIndex, 0, _accumulationShift[reelIndex]);
			return SpinedReels[reelIndex][index];
		}

		protected override bool IsNeedCorrecting(uint enumerationIndex, int reelIndex)
		{
			return false;
		}

		protected override void MapWinSymbols(int reelIndex)
		{
			base.MapWinSymbols(reelIndex);
			// The shift grows by the number of consecutive -1 entries found at the checked
			// position. Later strip reads therefore land past them.
			_accumulationShift[reelIndex] += CorrectShift(reelIndex, _accumulationShift[reelIndex],
				EnumerationCache[reelIndex]);

			// Redraws 2 × LineCount positions counting back from the cached enumeration index, so
			// visible cells use the updated shift.
			for (var index = 0; index < LineCount * 2; index++)
			{
				var idx = (uint)(EnumerationCache[reelIndex] - index);
				SymbolPlacementSystem.SetDrawableId(GetNext(reelIndex, idx), reelIndex, idx);
			}
		}

		private int CorrectShift(int reelIndex, int shift, uint enumerationIndex)
		{
			int index;
			// Offset between the current index and the first mapped win index, plus the shift
			// already accumulated.
			var shiftForCheckMapping = (int)(enumerationIndex - MappedWinIndex[reelIndex][0]) + shift;
			var count = 0;
			index = GetLineIndex(reelIndex, enumerationIndex, shiftForCheckMapping, 0);
			while (SpinedReels[reelIndex][index] == -1)
			{
				count++;
				index = GetLineIndex(reelIndex, enumerationIndex, shiftForCheckMapping, count);
			}

			return count;
		}

		private int GetLineIndex(int reelIndex, uint enumerationIndex, int shiftForCheck, int correctShift)
		{
			// The sum is taken as long and wrapped by the strip length, with negatives folded
			// back. Example: length 20, index 3, offset -5 gives -2, which becomes 18.
			var index = (int)(((long)enumerationIndex + shiftForCheck + correctShift) % SpinedReels[reelIndex].Length);
			if (index < 0)
			{
				index = SpinedReels[reelIndex].Length + index;
			}

			return index;
		}
	}
}
