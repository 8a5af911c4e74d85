/*
 * Exposes two per-reel steps of the base symbol enumerator. MapSymbols reruns win-symbol mapping
 * for one reel. ClearTopCorrection sets every line's top correction index to one below that reel's
 * enumeration cache value.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class NudgingSymbolEnumerator : SymbolEnumerator
    {
        public NudgingSymbolEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Func<int, int> correctFunction, int[][] symbolReels = null)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels, false)
        {
        }

        public void MapSymbols(int reel)
        {
            MapWinSymbols(reel);
        }

        public void ClearTopCorrection(int reel)
        {
            for (var lineIndex = 0; lineIndex < LineCount; lineIndex++)
            {
                MappedTopCorrectionIndex[reel][lineIndex] = EnumerationCache[reel] - 1;
            }
        }
    }
}
