/*
 * Symbol enumerator that lets callers map one reel's win symbols on demand and reset that reel's
 * top corrections.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconEnumerators {
  public class CleanCorrectionsSymbolEnumerator : SymbolEnumerator {
    public CleanCorrectionsSymbolEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Func<int, int> correctFunction, int[][] symbolReels = null) : base(reelCount, lineCount, symbols, correctFunction, symbolReels) { }

    public void MapSymbols(int reel) {
      MapWinSymbols(reel);
    }

    /// <summary>
    /// Sets every top correction index of the reel to one less than its cached enumeration
    /// position.
    /// </summary>
    public void ClearTopCorrection(int reel) {
      for (var i = 0; i < LineCount; i++) {
        MappedTopCorrectionIndex[reel][i] = EnumerationCache[reel] - 1;
      }
    }
  }
}
