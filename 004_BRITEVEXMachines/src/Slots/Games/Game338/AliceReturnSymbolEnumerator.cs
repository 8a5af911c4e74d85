/*
 * Adjusts the icons a reel will show, on top of the base symbol enumerator. SetWinTapes takes a
 * reel's target icons and first extends tall symbols cut short away from the last index. It then
 * clears tall-symbol parts around the activator's sticky wilds on that reel and writes the wild
 * icon in their place, and finally stores empty icons as -1. MapWinSymbols separately swaps high
 * and bonus icons for random low icons at every mapped position except the bottom correction
 * position. CurrentWildsMap is read on each SetWinTapes call.
 */
namespace BRITEVEX.Machines.Slots.Games.Game338
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ReelsEngine;
    using BRITEVEX.Machines.Slots.Components;

    internal class AliceReturnSymbolEnumerator : SymbolEnumerator
    {
        private readonly Func<int, int> _correctFunction;
        private readonly AliceReturnStickyWildActivator _activator;
        private readonly IEnumerable<Symbol> _symbols;
        private readonly Random _random;
        private readonly int _minLowIndex;
        private readonly int _maxLowIndex;

        public AliceReturnSymbolEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Random random, Func<int, int> correctFunction, AliceReturnStickyWildActivator activator, int[][] symbolReels = null)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
        {
            _symbols = symbols;
            _random = random;
            _correctFunction = correctFunction;
            _activator = activator;
            _minLowIndex = AliceReturnConstants.LowIcons.First();
            // Random.Next excludes its upper bound, so adding 1 makes the draw cover 9 to 13
            // inclusive.
            _maxLowIndex = AliceReturnConstants.LowIcons.Last() + 1;
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            var winTapes = tapes.ToArray();
            winTapes = CorrectIconsNearWilds(reel, CorrectIconsNearTopBorder(winTapes));
            // Empty icons still present after both corrections are stored as -1.
            WinTapes[reel] = winTapes.Select(i => i == AliceReturnConstants.EmptyIconId ? -1 : i).ToArray();
        }

        protected override void MapWinSymbols(int symbolReels)
        {
            base.MapWinSymbols(symbolReels);
            var enumerationCache = EnumerationCache[symbolReels];

            // The cached enumeration position wraps around the reel strip; for example, position
            // 25 on a 20-icon strip reads index 5.
            var index = (int)(enumerationCache % OriginalReels[symbolReels].Length);
            var iconIndex = OriginalReels[symbolReels][index];

            // The first recorded bottom correction position keeps its icon; a high or bonus icon
            // anywhere else is redrawn as a random low one.
            if (MappedBottomCorrectionIndex[symbolReels][0] != enumerationCache)
            {
                if (Array.Exists(AliceReturnConstants.HighIcons, i => i == iconIndex) || iconIndex == AliceReturnConstants.BonusIconId)
                {
                    SymbolPlacementSystem.SetDrawableId(_random.Next(_minLowIndex, _maxLowIndex), symbolReels, enumerationCache);
                }
            }
        }

        /// <summary>
        /// Walks the tape from the last index down, counting runs of icons found in _symbols. When
        /// a run ends at a non-symbol entry, did not start at the last index and is shorter than
        /// its symbol's Height, the missing rows below it are filled with that symbol. Empty icons
        /// that do not end such a run are replaced by _correctFunction(0).
        /// </summary>
        private int[] CorrectIconsNearTopBorder(int[] tapes)
        {
            var count = 0;
            var isFirstIconOnWin = false;

            var index = tapes.Length - 1;
            Symbol run = null;
            for (var tapeIndex = index; tapeIndex >= 0; tapeIndex--)
            {
                var icon = tapes[tapeIndex];
                var runSymbol = _symbols.FirstOrDefault(s => s.Index == icon);
                if (runSymbol != null)
                {
                    // may be first icon on win, will decide it later
                    if (run == null)
                    {
                        // A run that starts at the last index is left unchanged.
                        isFirstIconOnWin = tapeIndex == index;
                    }
                    run = runSymbol;
                    count++;
                }
                else
                {
                    if (run != null && count > 0 && !isFirstIconOnWin)
                    {
                        // Example: a tape of length 6 with a Height-3 symbol only at index 4 and a
                        // non-symbol at 3 gives count 1 and delta 2, so correctionIndex is 1.
                        // Indices 3 and 2 take the symbol, and the walk resumes at 0.
                        var heightDelta = run.Height - count;
                        if (heightDelta > 0 && tapeIndex >= 0)
                        {
                            var correctionIndex = tapeIndex - heightDelta;
                            if (correctionIndex < 0)
                            {
                                correctionIndex = 0;
                            }
                            if (correctionIndex > 0)
                            {
                                var correctionIndex1 = tapeIndex;
                                for (; correctionIndex1 > correctionIndex; correctionIndex1--)
                                {
                                    tapes[correctionIndex1] = run.Index;
                                }
                                tapeIndex = correctionIndex1;
                            }
                            else
                            {
                                // When the fill would reach index 0, only the current entry is
                                // replaced.
                                tapes[tapeIndex] = run.Index;
                            }
                        }
                    }
                    else if (icon == AliceReturnConstants.EmptyIconId)
                    {
                        tapes[tapeIndex] = _correctFunction(0);
                    }
                    run = null;
                    count = 0;
                }
            }

            return tapes;
        }

        /// <summary>
        /// Handles each sticky wild on this reel, where Item2 is its tape index. If a tall symbol
        /// sits under the wild, its matching neighbours within Height - 1 rows above and below are
        /// replaced by _correctFunction(0), stopping at the first mismatch. The downward pass never
        /// clears index 0.
        /// </summary>
        private int[] CorrectIconsNearWilds(int reel, int[] tapes)
        {
            var wilds = _activator.CurrentWildsMap.Where(w => w.Item1 == reel);
            foreach (var wild in wilds)
            {
                var run = _symbols.FirstOrDefault(s => s.Index == tapes[wild.Item2]);
                if (run != null)
                {
                    var count = wild.Item2 + run.Height;
                    if (count >= tapes.Length)
                    {
                        count = tapes.Length;
                    }
                    for (var tape = wild.Item2 + 1; tape < count; tape++)
                    {
                        if (tapes[tape] != run.Index)
                        {
                            break;
                        }
                        tapes[tape] = _correctFunction(0);
                    }
                    count = wild.Item2 - run.Height;
                    if (count < 0)
                    {
                        count = 0;
                    }
                    for (var tape = wild.Item2 - 1; tape > count; tape--)
                    {
                        if (tapes[tape] != run.Index)
                        {
                            break;
                        }
                        tapes[tape] = _correctFunction(0);
                    }
                }

                // The wild's Item3 is looked up among the map's values and its key is written, so
                // 17 becomes 2 and 18 becomes 3; First throws for any other value.
                tapes[wild.Item2] = AliceReturnConstants.RespinStickyMap.First(s => s.Value == wild.Item3).Key;
            }

            return tapes;
        }
    }
}
