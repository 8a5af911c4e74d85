/*
 * Swaps icons listed in _indexesToCorrect at one enumeration position for CorrectFunction's
 * result, but only when the reel's win tape also holds such an icon.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconEnumerators {
  public class InactiveIconEnumerator : SymbolEnumerator {
    private readonly int[] _indexesToCorrect;
    public InactiveIconEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Func<int, int> correctFunction, int[] indexesToCorrect, int[][] symbolReels = null) : base(reelCount, lineCount, symbols, correctFunction, symbolReels) {
      _indexesToCorrect = indexesToCorrect;
    }

    public override int GetNext(int reelIndex, uint enumerationIndex) {
      var next = base.GetNext(reelIndex, enumerationIndex);

      // For example, with MappedWinIndex[reel][0] = 40, a listed icon returned at index 41 is
      // replaced only if WinTapes[reel] contains a listed icon. Every other position passes
      // through unchanged.
      if (CheckIfIndexNeedsCorrection(next)) {
        var checkEnd = MappedWinIndex[reelIndex][0] + 1;

        if (enumerationIndex == checkEnd && Array.FindIndex(WinTapes[reelIndex], CheckIfIndexNeedsCorrection) != -1) { 
          next = CorrectFunction(reelIndex);
        }
      }

      return next;
    }

    private bool CheckIfIndexNeedsCorrection(int index) {
      return Array.IndexOf(_indexesToCorrect, index) != -1;
    }
  }
}
