/*
 * Supplies the symbol id for each reel and enumeration position, with symbols that span several
 * cells collapsed into one complex id plus blank cells. SetSpinedReels must run before GetNext or
 * any win mapping. When every line of a group's stop reel has been registered through
 * SetMappedWinIndex, MapWinSymbols collapses the win grid. It builds top correction tapes for
 * symbols cut at the top and hides bottom positions through SymbolPlacementSystem. It also reports
 * footprints to EntityCacheMappingSystem. GetNext reads win tapes first, then top corrections,
 * then the spun strip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using ReelsEngine.Systems;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
	public class DogShowSymbolEnumerator : IIconEnumerator, ISymbolPlacementSystemAware, IEntityCacheSystemAware
	{
		#region Constants

		/// <summary>
		/// Marks a hidden cell, or one covered by another cell of a multi-cell symbol, and is the
		/// initial value of every tape.
		/// </summary>
		private const int NonDrawableIconId = -1;

		#endregion

		#region Fields

		private readonly int _reelCount;
		private readonly int _lineCount;
		/// <summary>
		/// Multi-cell variants keyed by the base id they occupy on the strip, each list sorted by
		/// SymbolComparer; ids with no entry are treated as single-cell symbols.
		/// </summary>
		private readonly IDictionary<int, Symbol[]> _symbols;

		private readonly int _symbolReelsCount;
		/// <summary>
		/// Per reel group: its lowest and highest reel index, and the last reel listed, whose fully
		/// mapped lines trigger the win mapping for the whole group.
		/// </summary>
		private readonly int[] _firstSymbolReel;
		private readonly int[] _lastSymbolReel;
		private readonly int[] _stopSymbolsReel;
		private readonly int[][] _symbolReels;

		/// <summary>
		/// _originalReels keeps the raw strip ids for the correction checks; _spinedReels has full
		/// multi-cell symbols collapsed and feeds GetNext.
		/// </summary>
		private int[][] _originalReels;
		private int[][] _spinedReels;

		private readonly int[][] _winTapes;
		/// <summary>
		/// Enumeration id of each visible win cell, uint.MaxValue while unassigned.
		/// </summary>
		private readonly uint[][] _mappedWinIndex;
		/// <summary>
		/// One bit per line already mapped on each reel; _allLinesMask has the low LineCount bits
		/// set, so 3 lines give 7.
		/// </summary>
		private readonly int[] _mappedLinesMask;
		private readonly int _allLinesMask;
		/// <summary>
		/// Per-reel base id of the grid last mapped: top correction rows sit at base + row + 1 +
		/// LineCount, and bottom ones at base - row.
		/// </summary>
		private readonly uint[]  _enumerationCache;

		/// <summary>
		/// Extra rows shown above the window for symbols cut at the top, with their enumeration
		/// ids; the bottom ids only record which positions were hidden.
		/// </summary>
		private readonly int[][] _topCorrectionTapes;
		private readonly uint[][] _mappedTopCorrectionIndex;
		private readonly uint[][] _mappedBottomCorrectionIndex;
		/// <summary>
		/// Gives the id drawn in place of a partial multi-cell symbol on the given reel.
		/// </summary>
		private readonly Func<int, int> _correctFunction;

		#endregion

		#region Properties

		public SymbolPlacementSystem SymbolPlacementSystem { get; set; }

		public EntityCacheMappingSystem EntityCacheMappingSystem { get; set; }

		public int[][] OriginalReels { get { return _originalReels; } }

		public int ReelCount { get { return _reelCount; } }

		public int LineCount { get { return _lineCount; } }

		public int[][] WinTapes { get { return _winTapes; } }

		protected uint[] EnumerationCache { get { return _enumerationCache; } }

		protected uint[][] MappedBottomCorrectionIndex { get { return _mappedBottomCorrectionIndex; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Groups symbols by Index. When symbolReels is null, each reel forms its own group, so its
		/// first, last and stop reel all equal that reel. Each group array must be non-empty,
		/// because Min, Max and Last throw on an empty sequence.
		/// </summary>
		public DogShowSymbolEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Func<int, int> correctFunction, int[][] symbolReels = null)
		{
			_reelCount = reelCount;
			_lineCount = lineCount;

			var symbolsLookup = new Dictionary<int, List<Symbol>>();

			foreach (var symbol in symbols.ToArray())
			{
				List<Symbol> symbolsGroup;
				if (!symbolsLookup.TryGetValue(symbol.Index, out symbolsGroup))
				{
					symbolsGroup = new List<Symbol>();
					symbolsLookup[symbol.Index] = symbolsGroup;
				}
				symbolsGroup.Add(symbol);
			}

			var comparer = new SymbolComparer();
			_symbols = new Dictionary<int, Symbol[]>(symbolsLookup.Count);
			foreach (var s in symbolsLookup)
			{
				s.Value.Sort(comparer);
				_symbols[s.Key] = s.Value.ToArray();
			}

			_correctFunction = correctFunction;

			if (symbolReels == null)
			{
				symbolReels = new int[_reelCount][];
				for (int i = 0; i < reelCount; i++)
				{
					symbolReels[i] = new[] { i };
				}
			}

			_symbolReelsCount = symbolReels.Length;
			_firstSymbolReel = new int[symbolReels.Length];
			_lastSymbolReel = new int[symbolReels.Length];
			_stopSymbolsReel = new int[symbolReels.Length];

			for (int i = 0; i < symbolReels.Length; i++)
			{
				_firstSymbolReel[i] = symbolReels[i].Min();
				_lastSymbolReel[i] = symbolReels[i].Max();
				_stopSymbolsReel[i] = symbolReels[i].Last();
			}

			_symbolReels = symbolReels;

			_enumerationCache = new uint[_reelCount];
			_winTapes = CreateArray(reelCount, lineCount, NonDrawableIconId);
			_mappedWinIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
			_mappedLinesMask = new int[_reelCount];
			for (var i = 0; i < _lineCount; i++)
			{
				_allLinesMask |= 1 << i;
			}

			_topCorrectionTapes = CreateArray(reelCount, lineCount, NonDrawableIconId);
			_mappedTopCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
			_mappedBottomCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Copies only the first ReelCount by LineCount ids, so longer lists are cut and shorter
		/// ones throw.
		/// </summary>
		public void SetInitialReels(List<List<int>> initialReels)
		{
			for (int i = 0; i < _reelCount; i++)
			{
				for (int j = 0; j < _lineCount; j++)
				{
					_winTapes[i][j] = initialReels[i][j];
				}
			}
		}

		public void SetSpinedReels(List<List<int>> spinedReels)
		{
			// Makes two separate copies because MapFullSymbols rewrites _spinedReels in place,
			// while _originalReels must keep the raw ids.
			_spinedReels = ToArray(spinedReels);
			_originalReels = ToArray(spinedReels);

			MapFullSymbols(_spinedReels);
		}

		/// <summary>
		/// A cell mapped to a win tape takes precedence over a top correction, and both take
		/// precedence over the spun strip. The strip wraps by its length, so index 45 on a 20-cell
		/// strip reads cell 5.
		/// </summary>
		public int GetNext(int reelIndex, uint enumerationIndex)
		{
			// Get win reel.
			int tapeIndex = Array.FindIndex(_mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
			if (tapeIndex != -1)
			{
				return _winTapes[reelIndex][tapeIndex];
			}
			// Get top correction reel.
			tapeIndex = Array.FindIndex(_mappedTopCorrectionIndex[reelIndex], arg => arg == enumerationIndex);
			if (tapeIndex != -1)
			{
				return _topCorrectionTapes[reelIndex][tapeIndex];
			}

			tapeIndex = (int)(enumerationIndex % _spinedReels[reelIndex].Length);
			return _spinedReels[reelIndex][tapeIndex];
		}

		public int GetInitial(int reelIndex, uint enumerationIndex)
		{
			return GetNext(reelIndex, enumerationIndex);
		}

		/// <summary>
		/// Replaces a reel's whole win tape, so its length may differ from LineCount.
		/// </summary>
		public virtual void SetWinTapes(int reel, IEnumerable<int> tapes)
		{
			_winTapes[reel] = tapes.ToArray();
		}

		public void SetWinIndex(int reel, int line, int winIndex)
		{
			_winTapes[reel][line] = winIndex;
		}

		/// <summary>
		/// Only a group's stop reel triggers further work, and only once all its line bits are set.
		/// Then the group's masks are cleared for the next grid, every reel in the group gets the
		/// same base, and the grid is collapsed.
		/// </summary>
		public void SetMappedWinIndex(int reel, int line, uint enumerationId)
		{
			_mappedWinIndex[reel][line] = enumerationId;
			for (int i = 0; i < _symbolReelsCount; i++)
			{
				_mappedLinesMask[reel] |= (1 << line);
				if (reel == _stopSymbolsReel[i])
				{
					if ((_mappedLinesMask[reel] & _allLinesMask) != _allLinesMask)
					{
						return;
					}
					foreach (var index in _symbolReels[i])
					{
						_mappedLinesMask[index] = 0;
					}
					foreach (var symbolReel in _symbolReels[i])
					{
						_enumerationCache[symbolReel] = enumerationId - (uint)(_lineCount - line);
					}

					MapWinSymbols(i);
					return;
				}
			}
		}

		/// <summary>
		/// Scans the group's win grid row by row, left to right. A multi-cell run is measured by
		/// its width (equal ids to the right, within the group) and its visible height (equal ids
		/// downward in the first column). The first variant of that width is used, and correction
		/// is the variant's height minus the visible height.
		/// </summary>
		protected virtual void MapWinSymbols(int symbolReels)
		{
			var firstReel = _firstSymbolReel[symbolReels];
			var lastReel = _lastSymbolReel[symbolReels];

			var maxTopCorrection = 0;
			var maxBottomCorrection = 0;

			for (int lineIndex = 0; lineIndex < _lineCount; lineIndex++)
			{
				for (int reelIndex = firstReel; reelIndex <= lastReel; reelIndex++)
				{
					if (_winTapes[reelIndex][lineIndex] == NonDrawableIconId)
						continue;

					Symbol[] symbols;
					_symbols.TryGetValue(_winTapes[reelIndex][lineIndex], out symbols);

					if (symbols == null)
						continue;

					var width = 1;
					while (reelIndex + width <= lastReel && _winTapes[reelIndex][lineIndex] == _winTapes[reelIndex + width][lineIndex])
						width++;

					var symbol = symbols.FirstOrDefault(s => s.Width == width);
					if (symbol == null)
						continue;

					var height = 0;
					do
					{
						for (var i = reelIndex; i < reelIndex + width; i++)
						{
							_winTapes[i][lineIndex + height] = NonDrawableIconId;
						}
						height++;
					}
					while (lineIndex + height < _lineCount && _winTapes[reelIndex][lineIndex + height] == symbol.Index);

					// A 3-high variant with 1 visible row gives correction 2; with 3 visible rows
					// it gives 0.
					var correction = symbol.Height - height;
					if (correction <= 0)
					{
						_winTapes[reelIndex][lineIndex] = symbol.ComplexIndex;
						MapCache(reelIndex, lineIndex, symbol);
						// If the run was taller than the variant, the trailing rows get the base
						// id back so later rows treat them as a new symbol; height 2 over a run of
						// 3 restores row lineIndex + 2.
						for (var y = correction; y < 0; y++)
						{
							for (var x = reelIndex; x < reelIndex + width; x++)
							{
								_winTapes[x][lineIndex + height + y] = symbol.Index;
							}
						}
						continue;
					}

					// A symbol cut at row 0 reaches above the window: correction rows are blanked
					// in the top tape, the complex id goes to the lowest of them, and their ids
					// are base + y + 1 + LineCount.
					if (lineIndex == 0)
					{
						maxTopCorrection = Math.Max(maxTopCorrection, correction);
						Fill(_topCorrectionTapes, reelIndex, 0, correction, symbol.Width, NonDrawableIconId);
						_topCorrectionTapes[reelIndex][correction - 1] = symbol.ComplexIndex;
						for (var x = reelIndex; x < reelIndex + width; x++)
						{
							for (var y = 0; y < correction; y++)
							{
								var index = _enumerationCache[x] + (uint)(y + 1) + (uint)_lineCount;
								_mappedTopCorrectionIndex[x][y] = index;
							}
						}
						// The anchor row is negative, above the visible window.
						MapCache(reelIndex, -correction, symbol);
					}
					else
					{
						// Otherwise the complex id stays on the top visible cell, and the
						// positions base, base - 1, and so on are recorded and made non-drawable.
						maxBottomCorrection = Math.Max(maxBottomCorrection, correction);
						_winTapes[reelIndex][lineIndex] = symbol.ComplexIndex;
						for (var x = reelIndex; x < reelIndex + width; x++)
						{
							for (var y = 0; y < correction; y++)
							{
								var enumIndex = _enumerationCache[x] - (uint)y;
								_mappedBottomCorrectionIndex[x][y] = enumIndex;
								SymbolPlacementSystem.SetDrawableId(NonDrawableIconId, x, enumIndex);
							}
						}
						MapCache(reelIndex, lineIndex, symbol);
					}
				}
			}

			// Remove invalid top tapes
			for (var tapeIndex = 0; tapeIndex < _lineCount; tapeIndex++)
			{
				// A row above the window gets the replacement id when the raw strip holds a
				// multi-cell base id there and the cell before it is either the same id or also a
				// multi-cell id.
				var hasMatch = false;
				for (var reelIndex = firstReel; reelIndex <= lastReel; reelIndex++)
				{
					var enumIndex = _enumerationCache[reelIndex] + (uint)(tapeIndex + 1) + (uint)_lineCount;
					if (_mappedTopCorrectionIndex[reelIndex][tapeIndex] == enumIndex)
						continue;
					// Indices are taken modulo the raw strip length, so any uint value lands on a
					// strip cell.
					var fromIndex = (enumIndex - 1) % (uint)_originalReels[reelIndex].Length;
					var from = _originalReels[reelIndex][fromIndex];
					var toIndex = enumIndex % (uint)_originalReels[reelIndex].Length;
					var to = _originalReels[reelIndex][toIndex];
					if (from != to && !_symbols.ContainsKey(from))
						continue;
					if (!_symbols.ContainsKey(to))
						continue;

					_topCorrectionTapes[reelIndex][tapeIndex] = _correctFunction(reelIndex);
					_mappedTopCorrectionIndex[reelIndex][tapeIndex] = enumIndex;
					hasMatch = true;
				}
				// With maxTopCorrection 2, rows 0 and 1 are always checked; from row 2 on,
				// scanning stops at the first row that needs no replacement.
				if (tapeIndex >= maxTopCorrection && !hasMatch)
					break;
			}

			// Remove invalid bottom tapes
			for (var tapeIndex = 0; tapeIndex < _lineCount; tapeIndex++)
			{
				// Positions below the window at base - row get the replacement drawn only where
				// the raw strip repeats the same multi-cell id at that position and at the next
				// one.
				var hasMatch = false;
				for (var reelIndex = firstReel; reelIndex <= lastReel; reelIndex++)
				{
					var enumIndex = _enumerationCache[reelIndex] - (uint)tapeIndex;
					if (_mappedBottomCorrectionIndex[reelIndex][tapeIndex] == enumIndex)
						continue;

					var prevIndex = (enumIndex + 1u) % (uint)_originalReels[reelIndex].Length;
					var prev = _originalReels[reelIndex][prevIndex];
					var currIndex = enumIndex % (uint)_originalReels[reelIndex].Length;
					var current = _originalReels[reelIndex][currIndex];
					if (prev != current)
						continue;
					if (!_symbols.ContainsKey(current))
						continue;

					var drawableId = _correctFunction(reelIndex);
					SymbolPlacementSystem.SetDrawableId(drawableId, reelIndex, enumIndex);
					hasMatch = true;
				}
				if (tapeIndex >= maxBottomCorrection && !hasMatch)
					break;
			}
		}

		/// <summary>
		/// Calls EntityCacheMappingSystem with the anchor cell and each cell of the variant's
		/// footprint; lineIndex may be negative for symbols cut at the top.
		/// </summary>
		private void MapCache(int reelIndex, int lineIndex, Symbol symbol)
		{
			for (var x = 0; x < symbol.Width; x++)
			{
				for (var y = 0; y < symbol.Height; y++)
				{
					EntityCacheMappingSystem.Map(reelIndex, lineIndex, reelIndex + x, lineIndex + y);
				}
			}
		}

		/// <summary>
		/// Collapses every multi-cell symbol that fits wholly inside its strip and group: the first
		/// variant that Applicable accepts is blanked, and its complex id is written to its
		/// bottom-left cell. Blanked cells no longer hold a base id, so later placements cannot
		/// overlap.
		/// </summary>
		private void MapFullSymbols(int[][] reelLines)
		{
			for (var spinedReelIndex = 0; spinedReelIndex < _symbolReelsCount; spinedReelIndex++)
			{
				var firstReelIndex = _firstSymbolReel[spinedReelIndex];
				var lastReelIndex = _lastSymbolReel[spinedReelIndex];
				for (var reelIndex = firstReelIndex; reelIndex <= lastReelIndex; reelIndex++)
				{
					for (var lineIndex = 0; lineIndex < reelLines[reelIndex].Length; lineIndex++)
					{
						Symbol[] symbols;
						_symbols.TryGetValue(reelLines[reelIndex][lineIndex], out symbols);

						if (symbols == null)
							continue;

						foreach (var symbol in symbols)
						{
							if (!Applicable(symbol, spinedReelIndex, reelLines, reelIndex, lineIndex))
								continue;

							Fill(reelLines, reelIndex, lineIndex, symbol.Height, symbol.Width, NonDrawableIconId);
							reelLines[reelIndex][lineIndex + symbol.Height - 1] = symbol.ComplexIndex;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// True only when the footprint stays within the group's last reel and the first column's
		/// strip length, and every covered cell holds the base id.
		/// </summary>
		private bool Applicable(Symbol symbol, int symbolReels, int[][] reelLines, int reelIndex, int lineIndex)
		{
			// Check right boundary.
			var lastReelIndex = reelIndex + symbol.Width - 1;
			if (lastReelIndex > _lastSymbolReel[symbolReels])
				return false;

			// Check bottom boundary.
			var lastLineIndex = lineIndex + symbol.Height - 1;
			if (lastLineIndex >= reelLines[reelIndex].Length)
				return false;

			// Check for same symbols.
			for (var x = reelIndex; x <= lastReelIndex; x++)
			{
				for (var y = lineIndex; y <= lastLineIndex; y++)
				{
					if (reelLines[x][y] != symbol.Index)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sets a rectangle whose top-left cell is (reelIndex, lineIndex); note that height comes
		/// before width.
		/// </summary>
		private void Fill(int[][] reels, int reelIndex, int lineIndex, int height, int width, int value)
		{
			var lineEnd = lineIndex + height;
			var reelEnd = reelIndex + width;
			for (var x = reelIndex; x < reelEnd; x++)
			{
				for (var y = lineIndex; y < lineEnd; y++)
				{
					reels[x][y] = value;
				}
			}
		}

		private static int[][] ToArray(List<List<int>> reelLines)
		{
			var result = new int[reelLines.Count][];
			for (int i = 0; i < reelLines.Count; i++)
			{
				result[i] = reelLines[i].ToArray();
			}
			return result;
		}

		private static T[][] CreateArray<T>(int reelCount, int lineCount, T defaultValue)
		{
			var result = new T[reelCount][];
			for (int i = 0; i < reelCount; i++)
			{
				result[i] = new T[lineCount];
				for (int j = 0; j < lineCount; j++)
				{
					result[i][j] = defaultValue;
				}
			}
			return result;
		}

		#endregion
	}
}
