/*
 * Supplies the symbol for each reel position during a spin. It prefers the win tapes, then the top
 * correction tapes, then the spun reel strip. On reels whose win tapes contain symbol 16 or 1,
 * those symbols read from the strip are replaced by _correctFunction(0). SetWinTapes sets that
 * per-reel flag and ResetBonusTags clears every flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal class MoonHuntressSymbolEnumerator : SymbolEnumerator
    {
        private readonly Func<int, int> _correctFunction;
        private readonly bool[] _bonusOnReels;

        public MoonHuntressSymbolEnumerator(
            int reelCount,
            int lineCount,
            IEnumerable<Symbol> symbols,
            Func<int, int> correctFunction,
            int[][] symbolReels = null)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
        {
            _correctFunction = correctFunction;
            _bonusOnReels = new bool[reelCount];
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            // An enumeration index found in a mapped array selects the tape value at the same
            // position.
            var index = Array.FindIndex(MappedWinIndex[reelIndex], arg => arg == enumerationIndex);

            if (index != -1)
            {
                return WinTapes[reelIndex][index];
            }

            index = Array.FindIndex(MappedTopCorrectionIndex[reelIndex], arg => arg == enumerationIndex);

            if (index != -1)
            {
                return TopCorrectionTapes[reelIndex][index];
            }

            // Outside the tapes the strip wraps: index 12 on a strip of length 10 reads position
            // 2.
            index = (int)(enumerationIndex % SpinedReels[reelIndex].Length);
            var icon = SpinedReels[reelIndex][index];

            if (_bonusOnReels[reelIndex] && (icon == 16 || icon == 1))
            {
                return _correctFunction(0);
            }

            return SpinedReels[reelIndex][index];
        }

        public void ResetBonusTags()
        {
            for (var i = 0; i < _bonusOnReels.Length; i++)
            {
                _bonusOnReels[i] = false;
            }
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // The tapes are listed once so the flag check and the base call see the same items.
            var list = tapes.ToList();

            _bonusOnReels[reel] = list.Any(i => i == 16 || i == 1);

            base.SetWinTapes(reel, list);
        }
    }
}
