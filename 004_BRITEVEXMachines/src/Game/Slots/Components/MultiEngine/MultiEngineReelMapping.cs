/*
 * Maps cells and win lines of the shared field onto one engine's own grid. The constructor builds
 * a table from each field cell index inside the engine's rectangle to the matching row-major index
 * within the engine. ExtractSubWinLines uses that table together with the engine's win-line range
 * to rewrite field-level win lines as engine-local ones.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineReelMapping
    {
        public readonly Rectangle Bounds;
        public readonly WinLinesMapping WinLinesMapping;

        private readonly int _rowLimit;
        private readonly int _colLimit;
        /// <summary>
        /// The global index is fieldWidth*y+x and the local index is boundsWidth*(y-top)+(x-left);
        /// e.g. a field width of 10 and bounds at x=5, y=0, width 5 map global 17 (row 1, column 7)
        /// to local 7.
        /// </summary>
        private readonly ReadOnlyDictionary<int, int> _indexesMapping;

        public MultiEngineReelMapping(Rectangle engineBounds, Size fieldSize, WinLinesMapping winLinesMapping)
        {
            Bounds = engineBounds;
            WinLinesMapping = winLinesMapping;
            _rowLimit = Bounds.Y + Bounds.Height;
            _colLimit = Bounds.X + Bounds.Width;
            var dic = new Dictionary<int, int>();
            for (int y = Bounds.Y; y < _rowLimit; y++)
            {
                for (int x = Bounds.X; x < _colLimit; x++)
                {
                    int globalIndex = fieldSize.Width * y + x;
                    dic.Add(globalIndex, Bounds.Width * (y - Bounds.Y) + (x - Bounds.X));
                }
            }

            _indexesMapping = new ReadOnlyDictionary<int, int>(dic);
        }

        public List<Line> ExtractSubWinLines(IEnumerable<Line> winLines)
        {
            List<Line> result = new List<Line>();
            foreach (var line in winLines)
            {
                var subLine = new Line
                {
                    WinAmount = line.WinAmount,
                    IconsIndexes = new List<int>(),
                    IsBonus = line.IsBonus,
                    IsScatter = line.IsScatter
                };
                if (line.LineIndex == 0) //Scatter line
                {
                    subLine.LineIndex = 0;
                    for (int i = 0; i < line.IconsIndexes.Count; i++)
                    {
                        var iconIndex = line.IconsIndexes[i];
                        if (_indexesMapping.ContainsKey(iconIndex))
                        {
                            subLine.IconsIndexes.Add(_indexesMapping[iconIndex]);
                        }
                    }

                    if (subLine.IconsIndexes.Count > 0)
                    {
                        result.Add(subLine);
                    }
                }
                else if (line.LineIndex >= WinLinesMapping.SequentialStartingIndex && line.LineIndex <= WinLinesMapping.LastInclusiveIndex)
                {
                    //We can't use start value, because value "0" is reserved for scatter line
                    subLine.LineIndex = line.LineIndex - WinLinesMapping.SequentialStartingIndex + 1;
                    for (int i = 0; i < line.IconsIndexes.Count; i++)
                    {
                        var iconIndex = line.IconsIndexes[i];
                        if (_indexesMapping.ContainsKey(iconIndex))
                        {
                            subLine.IconsIndexes.Add(_indexesMapping[iconIndex]);
                        }
                    }

                    if (subLine.IconsIndexes.Count > 0)
                    {
                        result.Add(subLine);
                    }
                }
            }

            return result;
        }

        public bool IsMappedToThis(Line winLine)
        {
            // An empty IconsIndexes list counts as mapped.
            return winLine.IconsIndexes.All(i => _indexesMapping.Keys.Contains(i));
        }

        public bool IsIconIndexMapped(int iconIndex)
        {
            return _indexesMapping.ContainsKey(iconIndex);
        }
    }

    public struct WinLinesMapping
    {
        public readonly int SequentialStartingIndex;
        public readonly int WinLinesCount;
        public readonly int LastInclusiveIndex;

        public WinLinesMapping(int sequentialStartingIndex, int winLinesCount)
        {
            SequentialStartingIndex = sequentialStartingIndex;
            WinLinesCount = winLinesCount;
            // E.g. a start of 21 with 20 lines gives a last index of 40; a count of 0 puts it one
            // below the start, so no line falls in range.
            LastInclusiveIndex = SequentialStartingIndex + WinLinesCount - 1;
        }
    }
}
