/*
 * Gives an icon id for any reel and enumeration index in a reel window where one symbol can span
 * several reels and lines. SetSpinedReels stores the raw spin result and a copy in which each
 * multi-cell block collapses to one complex id. SetMappedWinIndex records the enumeration id of
 * each visible line. Once the stop reel of a reel group has all its lines, it anchors the group
 * and runs MapWinSymbols, which rewrites the window tapes, fills correction rows above and below,
 * and pushes drawable ids and cell-to-origin links to the placement and cache systems. GetNext
 * then reads these tables, and CorrectTopIcons re-runs the mapping and reassigns entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Systems;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    public class PeterPanSymbolEnumerator : IIconEnumerator, ISymbolPlacementSystemAware, IEntityCacheSystemAware
    {
        /// <summary>
        /// Marks a cell that draws nothing. It is also the unset value of the win and top
        /// correction tapes and fills the spare cells of a collapsed multi-cell symbol.
        /// </summary>
        private const int NonDrawableIconId = -1;

        private readonly int _reelCount;
        private readonly int _lineCount;

        /// <summary>
        /// Symbol variants keyed by their shared Index, each array sorted by SymbolComparer. In
        /// both mapping passes the first variant that fits wins, so the sort order decides between
        /// variants.
        /// </summary>
        private readonly IDictionary<int, Symbol[]> _symbols;

        /// <summary>
        /// Per reel group: its lowest reel, highest reel and last-listed reel. The last-listed reel
        /// is the stop reel whose final mapped line completes the group.
        /// </summary>
        private readonly int _symbolReelsCount;
        private readonly int[] _firstSymbolReel;
        private readonly int[] _lastSymbolReel;
        private readonly int[] _stopSymbolsReel;
        private readonly int[][] _symbolReels;

        /// <summary>
        /// _originalReels keeps the raw spin values for neighbour checks, while _spinedReels holds
        /// the collapsed copy that GetNext reads.
        /// </summary>
        private int[][] _originalReels;
        private int[][] _spinedReels;

        /// <summary>
        /// Visible icon per reel and line, and the enumeration id mapped to each of those cells;
        /// uint.MaxValue means not mapped yet.
        /// </summary>
        private readonly int[][] _winTapes;
        private readonly uint[][] _mappedWinIndex;

        /// <summary>
        /// One bit per line, set as lines are mapped on a reel. A group is complete when its stop
        /// reel's mask covers _allLinesMask, e.g. 0b111 for three lines.
        /// </summary>
        private readonly int[] _mappedLinesMask;
        private readonly int _allLinesMask;
        /// <summary>
        /// Per reel base enumeration id of the window, written when its group completes; all
        /// correction ids are offsets from it.
        /// </summary>
        private readonly uint[] _enumerationCache;

        /// <summary>
        /// Rows outside the window: row r above uses id base + lineCount + r + 1, row r below uses
        /// id base - r; uint.MaxValue marks a row not taken by a multi-cell symbol.
        /// </summary>
        private readonly int[][] _topCorrectionTapes;
        private readonly uint[][] _mappedTopCorrectionIndex;
        private readonly uint[][] _mappedBottomCorrectionIndex;

        public SymbolPlacementSystem SymbolPlacementSystem { get; set; }
        public EntityCacheMappingSystem EntityCacheMappingSystem { get; set; }

        public int[][] OriginalReels
        {
            get { return _originalReels; }
        }

        public int ReelCount
        {
            get { return _reelCount; }
        }

        public int LineCount
        {
            get { return _lineCount; }
        }

        /// <summary>
        /// _correctFunction yields a filler icon for a reel. _isCustomLogic picks which correction
        /// strategy runs and is read afresh on every call.
        /// </summary>
        private readonly Func<int, int> _correctFunction;
        private readonly Func<bool> _isCustomLogic;

        public PeterPanSymbolEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Func<int, int> correctFunction, Func<bool> isCustomLogic, int[][] symbolReels = null)
        {
            _reelCount = reelCount;
            _lineCount = lineCount;

            // Several variants of different width or height can share one Index, so symbols are
            // first grouped by Index.
            var symbolsMap = new Dictionary<int, List<Symbol>>();

            foreach (var symbol in symbols.ToArray())
            {
                List<Symbol> symbolList;
                if (!symbolsMap.TryGetValue(symbol.Index, out symbolList))
                {
                    symbolList = new List<Symbol>();
                    symbolsMap[symbol.Index] = symbolList;
                }
                symbolList.Add(symbol);
            }

            var comparer = new SymbolComparer();
            _symbols = new Dictionary<int, Symbol[]>(symbolsMap.Count);
            foreach (var symbolsIdMap in symbolsMap)
            {
                symbolsIdMap.Value.Sort(comparer);
                _symbols[symbolsIdMap.Key] = symbolsIdMap.Value.ToArray();
            }

            _correctFunction = correctFunction;
            _isCustomLogic = isCustomLogic;

            #region Symbol reels values

            // Without explicit groups each reel forms its own group, so no symbol can span reels.
            if (symbolReels == null)
            {
                symbolReels = new int[_reelCount][];
                for (var index = 0; index < reelCount; index++)
                {
                    symbolReels[index] = new[] { index };
                }
            }

            _symbolReelsCount = symbolReels.Length;
            _firstSymbolReel = new int[symbolReels.Length];
            _lastSymbolReel = new int[symbolReels.Length];
            _stopSymbolsReel = new int[symbolReels.Length];

            for (var index = 0; index < symbolReels.Length; index++)
            {
                // Min and Max bound the reels a group scans, and Last is its stop reel, so list
                // order matters: {2, 1, 3} spans reels 1 to 3 with reel 2 as the stop reel.
                _firstSymbolReel[index] = symbolReels[index].Min();
                _lastSymbolReel[index] = symbolReels[index].Max();
                _stopSymbolsReel[index] = symbolReels[index].Last();
            }
            _symbolReels = symbolReels;

            #endregion

            #region Enumeration to Icons matching

            _enumerationCache = new uint[_reelCount];

            _winTapes = CreateArray(reelCount, lineCount, NonDrawableIconId);
            _mappedWinIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
            _mappedLinesMask = new int[_reelCount];

            for (var line = 0; line < _lineCount; line++)
            {
                // With three lines the mask becomes 0b111; an int holds at most 32 line bits.
                _allLinesMask |= (1 << line);
            }

            _topCorrectionTapes = CreateArray(reelCount, lineCount, NonDrawableIconId);
            _mappedTopCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
            _mappedBottomCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);

            #endregion
        }

        /// <summary>
        /// Copies the first lineCount values of each reel into the window tapes; extra values are
        /// ignored and shorter lists throw.
        /// </summary>
        public void SetInitialReels(List<List<int>> initialReels)
        {
            for (var reel = 0; reel < _reelCount; reel++)
            {
                for (var line = 0; line < _lineCount; line++)
                {
                    _winTapes[reel][line] = initialReels[reel][line];
                }
            }
        }

        public void SetSpinedReels(List<List<int>> spinedReels)
        {
            // Two separate copies are needed because MapFullSymbols rewrites _spinedReels in
            // place, while the raw values stay in _originalReels for later checks.
            _spinedReels = ToArray(spinedReels);
            _originalReels = ToArray(spinedReels);
            MapFullSymbols(_spinedReels);
        }

        /// <summary>
        /// Window cells take precedence, then mapped top correction rows, then the spin tape. Each
        /// lookup is a linear search over lineCount entries.
        /// </summary>
        public int GetNext(int reelIndex, uint enumerationIndex)
        {
            var tapeIndex = Array.FindIndex(_mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
            if (tapeIndex != -1)
            {
                return _winTapes[reelIndex][tapeIndex];
            }

            tapeIndex = Array.FindIndex(_mappedTopCorrectionIndex[reelIndex], arg => arg == enumerationIndex);
            if (tapeIndex != -1)
            {
                return _topCorrectionTapes[reelIndex][tapeIndex];
            }

            var isCustomLogic = _isCustomLogic();
            if (isCustomLogic == false)
            {
                // The spin tape wraps: index 10 on a tape of length 8 reads position 2.
                tapeIndex = (int) (enumerationIndex % _spinedReels[reelIndex].Length);
                return _spinedReels[reelIndex][tapeIndex];
            }

            // Custom logic: bottomStart is the id of the last visible line, and any smaller id
            // draws nothing.
            var bottomStart = _mappedWinIndex[reelIndex][_mappedWinIndex[reelIndex].Length - 1];
            if (enumerationIndex < bottomStart)
            {
                return NonDrawableIconId;
            }

            // additionalSteps is the gap from the first line's id to the highest mapped top
            // correction id above bottomStart. The loop then adds one for each drawable entry
            // after that first line's tape position, stopping at a -1 or after a full tape length.
            var correctLineIndex = Array.FindLastIndex(_mappedTopCorrectionIndex[reelIndex], arg => (bottomStart < arg) && (arg < uint.MaxValue));
            var enumerator = _mappedWinIndex[reelIndex][0];
            var additionalSteps = correctLineIndex < 0 ? 0 : _mappedTopCorrectionIndex[reelIndex][correctLineIndex] - enumerator;
            
            // The post-increment means position start + 1 is tested first: start 50, tape length
            // 8, entries 3 and 4 drawable and entry 5 at -1 add two steps.
            while ((enumerator - _mappedWinIndex[reelIndex][0] < _spinedReels[reelIndex].Length) && (_spinedReels[reelIndex][(enumerator++ + 1) % _spinedReels[reelIndex].Length] != NonDrawableIconId))
            {
                additionalSteps++;
            }

            // Continuing the example with top id 55: steps are 5 + 2 = 7, so index 60 reads
            // position (60 - 7) % 8 = 5.
            tapeIndex = (int) ((enumerationIndex - additionalSteps) % _spinedReels[reelIndex].Length);
            return _spinedReels[reelIndex][tapeIndex];
        }

        public int GetInitial(int reelIndex, uint enumerationIndex)
        {
            // Initial icons are resolved exactly like later ones.
            return GetNext(reelIndex, enumerationIndex);
        }

        public void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // The array is used as given; MapWinSymbols indexes it by line up to lineCount - 1.
            _winTapes[reel] = tapes.ToArray();
        }

        public void SetWinIndex(int reel, int line, int winIndex)
        {
            _winTapes[reel][line] = winIndex;
        }

        /// <summary>
        /// Only the group whose stop reel matches this reel acts; the first match decides.
        /// Completion is judged by the stop reel's mask alone, and masks of the group are cleared
        /// so the next window starts fresh.
        /// </summary>
        public void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            _mappedWinIndex[reel][line] = enumerationId;

            for (var index = 0; index < _symbolReelsCount; index++)
            {
                _mappedLinesMask[reel] |= (1 << line);
                if (reel == _stopSymbolsReel[index])
                {
                    if ((_mappedLinesMask[reel] & _allLinesMask) != _allLinesMask)
                    {
                        return;
                    }
                    foreach (var symbolReelIndex in _symbolReels[index])
                    {
                        _mappedLinesMask[symbolReelIndex] = 0;
                    }
                
                    foreach (var symbolReelIndex in _symbolReels[index])
                    {
                        _enumerationCache[symbolReelIndex] = (uint) (enumerationId - (_lineCount - line));
                    }
                    
                    MapWinSymbols(index);
                    return;
                }
            }
        }

        /// <summary>
        /// For every cell of the group's window that holds a known Index, finds the horizontal run,
        /// picks the variant of that width and replaces the block with its ComplexIndex in the top
        /// cell. Parts cut off above or below the window are recorded in the correction tables, and
        /// correction rows are then filled by the strategy that _isCustomLogic selects.
        /// </summary>
        private void MapWinSymbols(int symbolReels)
        {
            var fromReel = _firstSymbolReel[symbolReels];
            var toReel = _lastSymbolReel[symbolReels];
            var topSize = 0;
            var bottomSize = 0;

            //Matching win icons to symbols
            for (var line = 0; line < _lineCount; line++)
            {
                for (var reel = fromReel; reel <= toReel; reel++)
                {
                    // Cells cleared by an earlier block, or not holding a symbol Index, are
                    // skipped.
                    if (_winTapes[reel][line] == NonDrawableIconId)
                    {
                        continue;
                    }

                    Symbol[] symbols;
                    _symbols.TryGetValue(_winTapes[reel][line], out symbols);
                    if (symbols == null)
                    {
                        continue;
                    }

                    var iconWidth = 1;
                    // Counts how many reels to the right repeat this value within the group. If no
                    // variant has exactly that width, the cell is left as it is.
                    while ((reel + iconWidth <= toReel) && (_winTapes[reel][line] == _winTapes[reel + iconWidth][line]))
                    {
                        iconWidth++;
                    }

                    var symbol = symbols.FirstOrDefault(s => s.Width == iconWidth);
                    if (symbol == null)
                    {
                        continue;
                    }

                    // Clears the run's columns row by row while the first column keeps the Index.
                    // Offset ends as the number of rows cleared, at least one.
                    var offset = 0;
                    do
                    {
                        for (var wOfset = reel; wOfset < (reel + iconWidth); wOfset++)
                        {
                            _winTapes[wOfset][line + offset] = NonDrawableIconId;
                        }

                        offset++;
                    } while (((line + offset) < _lineCount) && (_winTapes[reel][line + offset] == symbol.Index));

                    // The rows of the symbol outside the window, e.g. Height 3 with one visible
                    // row leaves 2.
                    var remains = symbol.Height - offset;

                    // The whole symbol fits. Rows cleared beyond Height go back to Index so that a
                    // later line starts a new block there; Height 2 over three matching rows gives
                    // remains -1 and restores the third row.
                    if (remains <= 0)
                    {
                        _winTapes[reel][line] = symbol.ComplexIndex;

                        MapCache(reel, line, symbol);

                        for (var rOffset = remains; rOffset < 0; rOffset++)
                        {
                            for (var cOfset = reel; cOfset < (reel + iconWidth); cOfset++)
                            {
                                _winTapes[cOfset][line + offset + rOffset] = symbol.Index;
                            }
                        }

                        continue;
                    }

                    // A symbol cut by the top puts its hidden rows in the top correction tape with
                    // ComplexIndex in row remains - 1. Its cache origin is line -remains, so
                    // Height 3 with remains 2 covers lines -2 to 0.
                    if (line == 0)
                    {
                        topSize = Math.Max(topSize, remains);

                        Fill(_topCorrectionTapes, reel, 0, remains, symbol.Width, NonDrawableIconId);
                        _topCorrectionTapes[reel][remains - 1] = symbol.ComplexIndex;

                        for (var wOfset = reel; wOfset < (reel + iconWidth); wOfset++)
                        {
                            for (var rOffset = 0; rOffset < remains; rOffset++)
                            {
                                var enumerationId = (uint) (_enumerationCache[wOfset] + (rOffset + 1) + _lineCount);
                                _mappedTopCorrectionIndex[wOfset][rOffset] = enumerationId;
                            }
                        }
                        
                        MapCache(reel, -remains, symbol);
                    }
                    else
                    {
                        bottomSize = Math.Max(bottomSize, remains);

                        _winTapes[reel][line] = symbol.ComplexIndex;
                        for (var wOfset = reel; wOfset < (reel + iconWidth); wOfset++)
                        {
                            for (var rOffset = 0; rOffset < remains; rOffset++)
                            {
                                var enumerationId = (uint) (_enumerationCache[wOfset] - rOffset);
                                _mappedBottomCorrectionIndex[wOfset][rOffset] = enumerationId;
                                SymbolPlacementSystem.SetDrawableId(NonDrawableIconId, wOfset, enumerationId);
                            }
                        }
                        MapCache(reel, line, symbol);
                    }
                }
            }

            // Non-custom top pass: an unmapped row above gets a filler icon only when the raw tape
            // holds symbol values at both its id and id - 1. Rows are checked while below topSize
            // or while a row changed, and the first later row with no change ends the pass.
            var isCustomLogic = _isCustomLogic();
            if (isCustomLogic == false)
            {
                for (var line = 0; line < _lineCount; line++)
                {
                    var anyApplied = false;
                    for (var reel = fromReel; reel <= toReel; reel++)
                    {
                        var enumerationId = (uint) (_enumerationCache[reel] + (line + 1) + _lineCount);
                        if (_mappedTopCorrectionIndex[reel][line] != enumerationId)
                        {
                            var prevId = (int) ((enumerationId - 1) % _originalReels[reel].Length);
                            var prevValue = _originalReels[reel][prevId];
                            var currId = (int) (enumerationId % _originalReels[reel].Length);
                            var currValue = _originalReels[reel][currId];

                            if ((prevValue != currValue) && !_symbols.ContainsKey(prevValue))
                            {
                                continue;
                            }

                            if (!_symbols.ContainsKey(currValue))
                            {
                                continue;
                            }

                            _topCorrectionTapes[reel][line] = _correctFunction(reel);
                            _mappedTopCorrectionIndex[reel][line] = enumerationId;
                            SymbolPlacementSystem.SetDrawableId(_topCorrectionTapes[reel][line], reel, enumerationId);
                            anyApplied = true;
                        }
                    }

                    if ((line < topSize) || anyApplied)
                    {
                        continue;
                    }

                    break;
                }
            }

            // Non-custom bottom pass: row r below, id base - r, gets a filler when raw entries at
            // id and id + 1 hold the same symbol value. It stops by the same rule as the top pass,
            // using bottomSize.
            if (_isCustomLogic() == false)
            {
                for (var line = 0; line < _lineCount; line++)
                {
                    var anyApplied = false;
                    for (var reel = fromReel; reel <= toReel; reel++)
                    {
                        var enumerationId = (uint) (_enumerationCache[reel] - line);
                        if (_mappedBottomCorrectionIndex[reel][line] != enumerationId)
                        {
                            var currId = (int) ((enumerationId + 1) % _originalReels[reel].Length);
                            var currValue = _originalReels[reel][currId];
                            var prevId = (int) (enumerationId % _originalReels[reel].Length);
                            var prevValue = _originalReels[reel][prevId];

                            if ((prevValue != currValue) || (_symbols.ContainsKey(prevValue) == false))
                            {
                                continue;
                            }

                            var icon = _correctFunction(reel);
                            SymbolPlacementSystem.SetDrawableId(icon, reel, enumerationId);
                            anyApplied = true;
                        }
                    }

                    if ((line < bottomSize) || anyApplied)
                    {
                        continue;
                    }

                    break;
                }
            }
            else
            {
                // Custom pass, per reel: from the first row below not taken by a cut symbol, every
                // second id across lineCount offsets gets either the first variant's ComplexIndex,
                // with id + 1 cleared, or a filler icon. Three lines starting at row 0 visit base
                // and base - 2.
                for (var reel = fromReel; reel <= toReel; reel++)
                {
                    for (var line = 0; line < _lineCount; line++)
                    {
                        var enumerationId = (uint) (_enumerationCache[reel] - line);
                        if (_mappedBottomCorrectionIndex[reel][line] != enumerationId)
                        {
                            for (var offset = line; offset < (line + _lineCount); offset += 2)
                            {
                                enumerationId = (uint) (_enumerationCache[reel] - offset);
                                var originalId = (int) (enumerationId % _originalReels[reel].Length);
                                var originalValue = _originalReels[reel][originalId];
                                if (_symbols.ContainsKey(originalValue))
                                {
                                    enumerationId = (uint) (_enumerationCache[reel] - offset);
                                    SymbolPlacementSystem.SetDrawableId(_symbols[originalValue][0].ComplexIndex, reel, enumerationId);
                                    enumerationId = (uint) (_enumerationCache[reel] - offset + 1);
                                    SymbolPlacementSystem.SetDrawableId(NonDrawableIconId, reel, enumerationId);
                                }
                                else
                                {
                                    var icon = _correctFunction(reel);
                                    SymbolPlacementSystem.SetDrawableId(icon, reel, enumerationId);
                                }
                            }
                            // Only the first free row of each reel starts this pass.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports each cell of the Width by Height block from (reelIndex, lineIndex) to the cache
        /// system together with that origin; lineIndex is negative for symbols cut by the top.
        /// </summary>
        private void MapCache(int reelIndex, int lineIndex, Symbol symbol)
        {
            for (var width = 0; width < symbol.Width; width++)
            {
                for (var height = 0; height < symbol.Height; height++)
                {
                    EntityCacheMappingSystem.Map(reelIndex, lineIndex, reelIndex + width, lineIndex + height);
                }
            }
        }

        /// <summary>
        /// Where a cell starts a block made wholly of its Index and the first fitting variant
        /// matches, the block becomes -1 except its bottom-left cell, which takes ComplexIndex,
        /// unlike the top cell used by MapWinSymbols.
        /// </summary>
        private void MapFullSymbols(int[][] reelLines)
        {
            for (var symbolReelIndex = 0; symbolReelIndex < _symbolReelsCount; symbolReelIndex++)
            {
                var firstReel = _firstSymbolReel[symbolReelIndex];
                var lastReel = _lastSymbolReel[symbolReelIndex];

                for (var reelIndex = firstReel; reelIndex <= lastReel; reelIndex++)
                {
                    for (var lineIndex = 0; lineIndex < reelLines[reelIndex].Length; lineIndex++)
                    {
                        Symbol[] symbols;
                        _symbols.TryGetValue(reelLines[reelIndex][lineIndex], out symbols);

                        if (symbols == null)
                        {
                            continue;
                        }

                        foreach (var symbol in symbols)
                        {
                            if (Applicable(symbol, symbolReelIndex, reelLines, reelIndex, lineIndex) == false)
                            {
                                continue;
                            }

                            Fill(reelLines, reelIndex, lineIndex, symbol.Height, symbol.Width, NonDrawableIconId);
                            reelLines[reelIndex][lineIndex + symbol.Height - 1] = symbol.ComplexIndex;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The block must end within the group's last reel and within this reel's length; only the
        /// first reel's length is checked. Every covered cell must hold the symbol's Index.
        /// </summary>
        private bool Applicable(Symbol symbol, int symbolReels, int[][] reelLines, int reelIndex, int lineIndex)
        {
            var stopReelIndex = reelIndex + symbol.Width - 1;
            if (stopReelIndex > _lastSymbolReel[symbolReels])
            {
                return false;
            }

            var stopLineIndex = lineIndex + symbol.Height - 1;
            if (stopLineIndex >= reelLines[reelIndex].Length)
            {
                return false;
            }

            for (var rIndex = reelIndex; rIndex <= stopReelIndex; rIndex++)
            {
                for (var lIndex = lineIndex; lIndex <= stopLineIndex; lIndex++)
                {
                    if (reelLines[rIndex][lIndex] != symbol.Index)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Covers width reels from reelIndex and height lines from lineIndex; height comes before
        /// width in the parameters.
        /// </summary>
        private void Fill(int[][] reels, int reelIndex, int lineIndex, int height, int width, int value)
        {
            for (var rIndex = reelIndex; rIndex < (reelIndex + width); rIndex++)
            {
                for (var lIndex = lineIndex; lIndex < (lineIndex + height); lIndex++)
                {
                    reels[rIndex][lIndex] = value;
                }
            }
        }

        /// <summary>
        /// Each call builds fresh arrays, so the two stored copies never share rows.
        /// </summary>
        private static int[][] ToArray(List<List<int>> reelLines)
        {
            var arrayReelLines = new int[reelLines.Count][];
            for (var index = 0; index < reelLines.Count; index++)
            {
                arrayReelLines[index] = reelLines[index].ToArray();
            }

            return arrayReelLines;
        }

        /// <summary>
        /// Jagged array of reelCount rows of lineCount entries, all set to defaultValue.
        /// </summary>
        private static T[][] CreateArray<T>(int reelCount, int lineCount, T defaultValue)
        {
            var array = new T[reelCount][];
            for (var reel = 0; reel < reelCount; reel++)
            {
                array[reel] = new T[lineCount];
                for (var line = 0; line < lineCount; line++)
                {
                    array[reel][line] = defaultValue;
                }
            }
            return array;
        }

        /// <summary>
        /// Re-runs the win mapping for every group with the current tapes and base ids, then
        /// redraws each entity without a PositionInReel value from GetNext. It returns at once if
        /// the entity array is null.
        /// </summary>
        public void CorrectTopIcons(ReelEngine engine)
        {
            var entities = engine.EntitiesEngine.GetAllEntities().Array;
            if (entities == null)
            {
                return;
            }

            var drawableIndexComponent = engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
            var enumerationIndexComponent = engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.EnumerationIndex);
            var reelIndexComponent = engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.ReelIndex);
            var posInReelComponent = engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.PositionInReel);

            for (var reelIndex = 0; reelIndex < _symbolReelsCount; reelIndex++)
            {
                MapWinSymbols(reelIndex);
            }

            for (var entityIndex = 0; entityIndex < entities.Length; entityIndex++)
            {
                // Entities carrying a PositionInReel value keep their current drawable.
                if (entities[entityIndex].Get<int?>(posInReelComponent).HasValue)
                {
                    continue;
                }

                var reel = entities[entityIndex].Get<int>(reelIndexComponent);
                entities[entityIndex].Set(drawableIndexComponent, GetNext(reel, entities[entityIndex].Get<uint>(enumerationIndexComponent)));
            }
        }
    }
}
