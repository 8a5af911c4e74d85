/*
 * Resolves which icon id each reel shows at each enumeration index, and rewrites the visible
 * result window so that runs of matching icons become single multi-cell symbols. SetSpinedReels
 * loads the spinning strips, while SetInitialReels, SetWinTapes and SetWinIndex fill the visible
 * window ("win tapes"). SetMappedWinIndex records which enumeration index each visible cell
 * occupies. Once every line of a group's stop reel is recorded, MapWinSymbols merges the group's
 * cells into complex symbols. It stores any cells that spill above the window as top-correction
 * tapes and sends cells below it to SymbolPlacementSystem. GetNext reads these tables first and
 * falls back to the spun strip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.Systems;

namespace ReelsEngine
{
    /// <summary>
    /// Needs SymbolPlacementSystem and EntityCacheMappingSystem to be assigned before a win window
    /// is mapped, because MapWinSymbols and MapCache call them without checks.
    /// </summary>
    public class SymbolEnumerator : IIconEnumerator, ISymbolPlacementSystemAware, IEntityCacheSystemAware
    {
        private readonly int _reelCount;
        private readonly int _lineCount;
        /// <summary>
        /// Symbols keyed by their Index, with each key's symbols sorted by SymbolComparer, so
        /// lookups pick the first entry in that order that fits.
        /// </summary>
        private readonly IDictionary<int, Symbol[]> _symbols;
        private readonly int _symbolReelsCount;
        /// <summary>
        /// Per group of reels: the lowest reel, the highest reel, and the reel listed last (the
        /// "stop" reel whose completed lines trigger mapping).
        /// </summary>
        private readonly int[] _firstSymbolReel;
        private readonly int[] _lastSymbolReel;
        private readonly int[] _stopSymbolsReel;
        private readonly int[][] _symbolReels;

        /// <summary>
        /// Two separate copies of the spun strips; MapFullSymbols rewrites _spinedReels, while
        /// _originalReels keeps the raw icons for IsNeedCorrecting.
        /// </summary>
        private int[][] _originalReels;
        private int[][] _spinedReels;
        /// <summary>
        /// Visible window per reel and line, with the enumeration index each cell occupies;
        /// uint.MaxValue means unmapped.
        /// </summary>
        private readonly int[][] _winTapes;
        private readonly uint[][] _mappedWinIndex;
        /// <summary>
        /// One bit per line, set as SetMappedWinIndex reports lines; _allLinesMask has bits 0 to
        /// lineCount-1 set, so lineCount 3 gives 0b111.
        /// </summary>
        private readonly int[] _mappedLinesMask;
        private readonly int _allLinesMask;
        /// <summary>
        /// Per-reel base enumeration index of the window; top-correction ids count up from
        /// base+lineCount+1, bottom ids count down from the base.
        /// </summary>
        private readonly uint[] _enumerationCache;
        private readonly int[][] _topCorrectionTapes;
        private readonly uint[][] _mappedTopCorrectionIndex;
        private readonly uint[][] _mappedBottomCorrectionIndex;
        /// <summary>
        /// Supplies a replacement icon for a reel when a cell just outside the window would
        /// otherwise continue a symbol run.
        /// </summary>
        private readonly Func<int, int> _correctFunction;

        protected Func<int, int> CorrectFunction
        {
            get { return _correctFunction; }
        }
        private readonly bool _extendedBottomCorrection;

        public SymbolPlacementSystem SymbolPlacementSystem { get; set; }

        public EntityCacheMappingSystem EntityCacheMappingSystem { get; set; }

        public int[][] OriginalReels
        {
            get { return _originalReels; }
        }

        public int[][] WinTapes
        {
            get { return _winTapes; }
        }

        protected int LineCount
        {
            get { return _lineCount; }
        }

        protected uint[] EnumerationCache
        {
            get { return _enumerationCache; }
        }

        protected uint[][] MappedBottomCorrectionIndex
        {
            get { return _mappedBottomCorrectionIndex; }
        }

        protected uint[][] MappedTopCorrectionIndex
        {
            get { return _mappedTopCorrectionIndex; }
        }

        protected uint[][] MappedWinIndex
        {
            get { return _mappedWinIndex; }
        }

        protected int[][] TopCorrectionTapes
        {
            get { return _topCorrectionTapes; }
        }

        protected int[][] SpinedReels
        {
            get { return _spinedReels; }
        }

        /// <summary>
        /// Passes false for extended bottom correction, so the bottom pass can stop early.
        /// </summary>
        public SymbolEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Func<int, int> correctFunction, int[][] symbolReels = null)
            : this(reelCount, lineCount, symbols, correctFunction, symbolReels, false)
        {
        }

        public SymbolEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Func<int, int> correctFunction, int[][] symbolReels, bool extendedBottomCorrection)
        {
            _extendedBottomCorrection = extendedBottomCorrection;
            _reelCount = reelCount;
            _lineCount = lineCount;
            Dictionary<int, List<Symbol>>
                symbolsDictionary = new Dictionary<int, List<Symbol>>();

            List<Symbol> templist;
            // Groups the symbols by Index so that one icon id can offer several shapes, for
            // example different widths.
            foreach (var s in symbols.ToArray())
            {
                if (!symbolsDictionary.TryGetValue(s.Index, out templist))
                {
                    templist = new List<Symbol>();
                    symbolsDictionary[s.Index] = templist;
                }
                templist.Add(s);
            }

            var symbolComparer = new SymbolComparer();
            _symbols = new Dictionary<int, Symbol[]>(symbolsDictionary.Count);
            foreach (var i in symbolsDictionary)
            {
                i.Value.Sort(symbolComparer);
                _symbols[i.Key] = i.Value.ToArray();
            }

            _correctFunction = correctFunction;

            // Without explicit groups, each reel forms its own group, so symbols are never merged
            // across reels.
            if (symbolReels == null)
            {
                symbolReels = new int[_reelCount][];
                for (var i = 0; i < reelCount; i++)
                {
                    symbolReels[i] = new[] { i };
                }
            }

            _symbolReelsCount = symbolReels.Length;
            _firstSymbolReel = new int[symbolReels.Length];
            _lastSymbolReel = new int[symbolReels.Length];
            _stopSymbolsReel = new int[symbolReels.Length];

            // Min and Max give the group's reel range, and Last gives the stop reel, which depends
            // on list order rather than on value; for {3,1,2} the range is 1..3 and the stop reel
            // is 2.
            for (var i = 0; i < symbolReels.Length; i++)
            {
                _firstSymbolReel[i] = symbolReels[i].Min();
                _lastSymbolReel[i] = symbolReels[i].Max();
                _stopSymbolsReel[i] = symbolReels[i].Last();
            }

            _symbolReels = symbolReels;

            // Every window cell starts as -1 or uint.MaxValue, so GetNext falls back to the strips
            // until tapes and ids are set.
            _enumerationCache = new uint[_reelCount];
            _winTapes = CreateArray(reelCount, lineCount, -1);
            _mappedWinIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
            _mappedLinesMask = new int[_reelCount];
            for (var i = 0; i < _lineCount; i++)
            {
                _allLinesMask |= 1 << i;
            }

            _topCorrectionTapes = CreateArray(reelCount, lineCount, -1);
            _mappedTopCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
            _mappedBottomCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
        }

        /// <summary>
        /// Copies only the first _lineCount entries of each of the first _reelCount lists; shorter
        /// lists throw.
        /// </summary>
        public void SetInitialReels(List<List<int>> initialReels)
        {
            for (var i = 0; i < _reelCount; i++)
            {
                for (var j = 0; j < _lineCount; j++)
                {
                    _winTapes[i][j] = initialReels[i][j];
                }
            }
        }

        /// <summary>
        /// Builds both copies from the same lists, then merges full symbols only in the working
        /// copy.
        /// </summary>
        public void SetSpinedReels(List<List<int>> spinedReels)
        {
            _spinedReels = ToArray(spinedReels);
            _originalReels = ToArray(spinedReels);
            MapFullSymbols(_spinedReels);
        }

        /// <summary>
        /// Lookup order is visible window, then top correction, then the strip modulo its length;
        /// for a strip of length 20, index 45 reads position 5.
        /// </summary>
        public virtual int GetNext(int reelIndex, uint enumerationIndex)
        {
            var winTapeIndex = Array.FindIndex(_mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
            if (winTapeIndex != -1)
            {
                return _winTapes[reelIndex][winTapeIndex];
            }

            winTapeIndex = Array.FindIndex(_mappedTopCorrectionIndex[reelIndex], arg => arg == enumerationIndex);
            if (winTapeIndex != -1)
            {
                return _topCorrectionTapes[reelIndex][winTapeIndex];
            }
            // Cells below the window are not looked up here; their corrected drawables go through
            // SymbolPlacementSystem instead.
            winTapeIndex = (int)(enumerationIndex % _spinedReels[reelIndex].Length);
            return _spinedReels[reelIndex][winTapeIndex];
        }

        /// <summary>
        /// Gives initial icons by exactly the same lookup as during play.
        /// </summary>
        public int GetInitial(int reelIndex, uint enumerationIndex)
        {
            return GetNext(reelIndex, enumerationIndex);
        }

        /// <summary>
        /// Replaces the whole row, so the new length sets how many lines MapWinSymbols can index on
        /// that reel.
        /// </summary>
        public virtual void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
           _winTapes[reel] = tapes.ToArray(); 
        }

        public void SetWinIndex(int reel, int line, int winIndex)
        {
            _winTapes[reel][line] = winIndex;
        }

        public void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            _mappedWinIndex[reel][line] = enumerationId;
            for (var i = 0; i < _symbolReelsCount; i++)
            {
                // The bit is ORed on each pass, but the result matches a single OR.
                _mappedLinesMask[reel] |= 1 << line;
                // Only the group's stop reel triggers mapping, and only its own mask is checked,
                // so the other reels of the group must be fully recorded before its last line
                // arrives.
                if (reel == _stopSymbolsReel[i])
                {
                    if ((_mappedLinesMask[reel] & _allLinesMask) != _allLinesMask) return;
                    // Clearing the masks of the whole group lets the next spin collect its lines
                    // from scratch.
                    foreach (var t in _symbolReels[i]) _mappedLinesMask[t] = 0;
                    foreach (var t in _symbolReels[i]) _enumerationCache[t] = (uint)(enumerationId - (_lineCount - line));
                    MapWinSymbols(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Processes the window line by line, top to bottom, and left to right within a line,
        /// turning each run of equal icons into its symbol. It then runs two passes that replace
        /// icons just above and below the window which would otherwise continue a run from the
        /// strip.
        /// </summary>
        protected virtual void MapWinSymbols(int symbolReels)
        {
            var firstSymbolReel = _firstSymbolReel[symbolReels];
            var lastSymbolReel = _lastSymbolReel[symbolReels];
            var minBackLine = 0; 
            var maxFrontLine = 0;
            for (var l = 0; l < _lineCount; l++)
            {
                for (var r = firstSymbolReel; r <= lastSymbolReel; r++)
                {
                    // Hidden cells (-1) and icons with no symbol definition are left unchanged.
                    if (_winTapes[r][l] == -1) continue;
                    Symbol[] tempSymbols;
                    _symbols.TryGetValue(_winTapes[r][l], out tempSymbols);
                    if (tempSymbols == null) continue;
                    //Calculate width
                    var width = 1;
                    // Width counts equal icons to the right on the same line, capped at the
                    // group's last reel; three equal cells from reel r give width 3.
                    while (r + width <= lastSymbolReel && _winTapes[r][l] == _winTapes[r + width][l])
                    {
                        width++;
                    }
                    //Find the first symbol of matching width
                    var tempSymbol = tempSymbols.FirstOrDefault(s => s.Width == width);
                    // If no symbol has exactly that width, the run is left as plain icons.
                    if (tempSymbol == null) continue;
                    var index = 0;
                    // Blanks the run downward over all width reels while reel r keeps the symbol's
                    // icon; index ends as the run height. A run of 2 lines for a symbol of height
                    // 3 gives a heightOffset of 1.
                    do
                    {
                        //Hide symbols up
                        for (var i = r; i < r + width; i++)
                        {
                            _winTapes[i][l + index] = -1;
                        }
                        //Increase hidden symbols
                        index++;
                    } while (l + index < _lineCount && _winTapes[r][l + index] == tempSymbol.Index);

                    // Positive means the symbol needs more lines than the run shows; zero or
                    // negative means the run fills the symbol and has extra lines.
                    var heightOffset = tempSymbol.Height - index;
                    //Complex symbol
                    if (heightOffset <= 0)
                    {
                        //Replace first symbol matrix with the complex one
                        _winTapes[r][l] = tempSymbol.ComplexIndex;
                        // The extra lines (-heightOffset of them) at the bottom of the run are
                        // restored to the plain icon; with a height of 2 and a run of 3, line l+2
                        // is restored and may start a new symbol later.
                        MapCache(r, l, tempSymbol);
                        //Replace hidden symbols with generated
                        for (var i = heightOffset; i < 0; i++)
                        {
                            for (var j = r; j < r + width; j++)
                            {
                                _winTapes[j][l + index + i] = tempSymbol.Index;
                            }
                        }
                        continue;
                    }
                    //Top line or top start
                    if (l == 0)
                    {
                        //Set new value for the counter
                        minBackLine = Math.Max(minBackLine, heightOffset);
                        //Fill symbols as empty
                        Fill(_topCorrectionTapes, r, 0, heightOffset, tempSymbol.Width, -1);
                        //Create a new tapes for the matrix
                        _topCorrectionTapes[r][heightOffset - 1] = tempSymbol.ComplexIndex;
                        for (var i = r; i < r + width; i++)
                        {
                            for (var j = 0; j < heightOffset; j++)
                            {
                                var enumerationIndex = (uint)(_enumerationCache[i] + (j + 1) + _lineCount);
                                _mappedTopCorrectionIndex[i][j] = enumerationIndex;
                            }
                        }
                        // The anchor line is negative because the symbol starts above the window.
                        MapCache(r, -heightOffset, tempSymbol);
                        continue;
                    }
                    //Bottom start

                    //Set new value for the counter
                    maxFrontLine = Math.Max(maxFrontLine, heightOffset);
                    //Create a new tapes for the matrix
                    _winTapes[r][l] = tempSymbol.ComplexIndex;
                    for (var i = r; i < r + width; i++)
                    {
                        for (var j = 0; j < heightOffset; j++)
                        {
                            // Missing bottom cells take ids counting down from the base, and their
                            // drawables are cleared to -1.
                            var enumerationIndex = (uint)(_enumerationCache[i] - j);
                            _mappedBottomCorrectionIndex[i][j] = enumerationIndex;
                            SymbolPlacementSystem.SetDrawableId(-1, i, enumerationIndex);
                        }
                    }
                    MapCache(r, l, tempSymbol);
                }
            }

            // Top pass: on each line above the window, replaces a strip icon that equals the one
            // below it and has a symbol definition, except cells already claimed by a tall symbol.
            for (var l = 0; l < _lineCount; l++)
            {
                var refreshed = false;
                for (var r = firstSymbolReel; r <= lastSymbolReel; r++)
                {
                    var enumerationId = (uint)(_enumerationCache[r] + (l + 1) + _lineCount);
                    if (_mappedTopCorrectionIndex[r][l] == enumerationId) continue;
                    if (!IsNeedCorrecting(enumerationId - 1, r)) continue;

                    _topCorrectionTapes[r][l] = _correctFunction(r);
                    _mappedTopCorrectionIndex[r][l] = enumerationId;
                    refreshed = true;
                }

                // Stops at the first line past the tallest top overhang where no reel needed a
                // change.
                if (l >= minBackLine && !refreshed) break;
            }

            // Extended mode scans twice the window height below it and never stops early.
            var bottomLineCount = _extendedBottomCorrection ? _lineCount * 2 : _lineCount;
            for (var l = 0; l < bottomLineCount; l++)
            {
                var refreshed = false;
                for (var r = firstSymbolReel; r <= lastSymbolReel; r++)
                {
                    var enumerationId = (uint)(_enumerationCache[r] - l);
                    // The guard on l keeps the index inside the lineCount-wide array and skips
                    // cells that a tall symbol already owns.
                    if (l < _lineCount && _mappedBottomCorrectionIndex[r][l] == enumerationId) continue;
                    if (!IsNeedCorrecting(enumerationId, r)) continue;

                    var drawableId = _correctFunction(r);
                    SymbolPlacementSystem.SetDrawableId(drawableId, r, enumerationId);
                    refreshed = true;
                }

                // Without extended mode, stops at the first line past the deepest bottom overhang
                // where nothing changed.
                if (!_extendedBottomCorrection && l >= maxFrontLine && !refreshed) break;
            }
        }

        /// <summary>
        /// True when the raw strip icon at the index equals the one at the next index and has a
        /// symbol definition; the modulo wraps, so on a strip of length 10 index 9 is compared with
        /// 0.
        /// </summary>
        protected virtual bool IsNeedCorrecting(uint enumerationIndex, int reelIndex)
        {
            var reel = _originalReels[reelIndex];
            var iconIndex = reel[(int)(enumerationIndex % reel.Length)];
            var upperIconIndex = reel[(int)((enumerationIndex + 1) % reel.Length)];
            return iconIndex == upperIconIndex && _symbols.ContainsKey(iconIndex);
        }

        /// <summary>
        /// Maps every cell of the symbol's width-by-height block to its anchor cell.
        /// </summary>
        private void MapCache(int reelIndex, int lineIndex, Symbol symbol)
        {
            for (var i = 0; i < symbol.Width; i++)
            {
                for (var j = 0; j < symbol.Height; j++)
                {
                    EntityCacheMappingSystem.Map(reelIndex, lineIndex, reelIndex + i, lineIndex + j);
                }
            }
        }

        /// <summary>
        /// Scans each group's reels from top to bottom and replaces each block that exactly matches
        /// a symbol with -1 cells, putting the complex icon at its bottom-left cell.
        /// </summary>
        private void MapFullSymbols(int[][] reelLines)
        {
            for (var i = 0; i < _symbolReelsCount; i++)
            {
                var firstSymbolReel = _firstSymbolReel[i];
                var lastSymbolReel = _lastSymbolReel[i];
                for (var j = firstSymbolReel; j <= lastSymbolReel; j++)
                {
                    for (var k = 0; k < reelLines[j].Length; k++)
                    {
                        Symbol[] tempSymbols;
                        _symbols.TryGetValue(reelLines[j][k], out tempSymbols);
                        if (tempSymbols == null) continue;
                        foreach (var symbol in tempSymbols)
                        {
                            // The first symbol in sorted order that fits wins, and break skips the
                            // rest.
                            if (!Applicable(symbol, i, reelLines, j, k)) continue;
                            Fill(reelLines, j, k, symbol.Height, symbol.Width, -1);
                            reelLines[j][k + symbol.Height - 1] = symbol.ComplexIndex;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The block must stay within the group's last reel and within the starting reel's length,
        /// and every cell must hold the symbol's Index.
        /// </summary>
        private bool Applicable(Symbol symbol, int symbolReels, int[][] reelLines, int reelIndex, int lineIndex)
        {
            var lastSymbolReel = reelIndex + symbol.Width - 1;
            if (lastSymbolReel > _lastSymbolReel[symbolReels])
                return false;

            var lastLineIndex = lineIndex + symbol.Height - 1;
            if (lastLineIndex >= reelLines[reelIndex].Length)
                return false;

            for (var i = reelIndex; i <= lastSymbolReel; i++)
            {
                for (var j = lineIndex; j <= lastLineIndex; j++)
                {
                    if (reelLines[i][j] != symbol.Index)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the half-open rectangle of reels [reelIndex, reelIndex+width) by lines [lineIndex,
        /// lineIndex+height).
        /// </summary>
        private void Fill(int[][] reels, int reelIndex, int lineIndex, int height, int width, int value)
        {
            var lastLine = lineIndex + height;
            var lastReel = reelIndex + width;
            for (var i = reelIndex; i < lastReel; i++)
            {
                for (var j = lineIndex; j < lastLine; j++)
                {
                    reels[i][j] = value;
                }
            }
        }

        /// <summary>
        /// Creates new arrays, so later changes do not affect the source lists or each other.
        /// </summary>
        private static int[][] ToArray(List<List<int>> reelLines)
        {
            var rows = new int[reelLines.Count][];
            for (var i = 0; i < reelLines.Count; i++)
            {
                rows[i] = reelLines[i].ToArray();
            }

            return rows;
        }

        private static T[][] CreateArray<T>(int reelCount, int lineCount, T defaultValue)
        {
            var reels = new T[reelCount][];
            for (var i = 0; i < reelCount; i++)
            {
                reels[i] = new T[lineCount];
                for (var j = 0; j < lineCount; j++)
                {
                    reels[i][j] = defaultValue;
                }
            }
            return reels;
        }
    }
}
